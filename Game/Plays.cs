/*
 * Builds the whole playbook once in Awake and keeps it in public fields. Formation tables come
 * first, each laid out by F from shared runs of spot data such as the offensive line. Off then
 * copies route templates onto an offensive formation, turning relative steps into positions from
 * the ball. Def turns assignment codes into orders for each slot against a defensive formation.
 * The per-formation play lists are built next and the computer's banks last, as references into
 * those lists, so a bank entry is the same array as the list entry it names.
 */
using UnityEngine;

/// <summary>
/// The playbook. A play is a jagged array: row 0 is the header, rows 1 to 11 belong to slots 0 to
/// 10. Offence header: type (1 run, 2 pass, 3 field goal, 4 punt, 5 kickoff), hand-off frame,
/// hand-off slot, formation column, formation group. Defence header: defensive formation.
/// Formations are [row, slot]: row 0 the roster slot, 1 x, 2 z (half units from the ball, about a
/// yard each), 3 the stance (0 standing, 1 down lineman, 2 under centre, 3 ready).
/// Offensive groups: 0 single back, 1 shotgun, 2 spread, 3 I, 4 split back, 5 trips, 6 goal line,
/// 7 punt, 8 field goal, 9 kickoff. Defensive formations: 0 6-2, 1 5-3, 2 4-4, 3 4-3, 4 3-4,
/// 5 nickel, 6 dime, 7 special, 8 kick return, 9 onside return. Columns: 0 plays from scrimmage,
/// 1 punt, 2 field goal, 3 kickoff.
/// </summary>
public class Plays : MonoBehaviour {
	
	/// <summary>
	/// These lists and the defensive ones below each hold six plays, in the order of the template
	/// numbers passed to OffList or DefList in Awake; the banks pick from them by position.
	/// </summary>
	public short[][][] goalLinePlays, iFormPlays, splitBackPlays, singleBackPlays, shotgunPlays, tripsPlays, spreadPlays;
	public short[][][] sixTwoPlays, fiveThreePlays, fourFourPlays, fourThreePlays, threeFourPlays, nicklePlays, dimePlays;
	public short[][][] specialOffPlays, kickoffPlays, specialDefPlays, kickReturnPlays;
	
	public short[][][] off_goal, off_shortRun, off_shortPass, off_midRun, off_midPass, off_long, off_bomb;
	public short[][][] def_goal, def_shortRun, def_shortPass, def_midRun, def_midPass, def_long, def_prevent;
	
	public short[][] spc_fieldGoal, spc_punt, spc_puntProtect, spc_kickoffMid, spc_kickoffRight, spc_onsideKick;
	public short[][] dspc_fgBlock, dspc_puntBlock, dspc_kickRetLeft, dspc_kickRetMid, dspc_kickRetRight, dspc_kickRetOnside;
	
	/// <summary>
	/// Indexed by offensive group, 0 to 9 in the order built in Awake; each entry is 4 rows by 11
	/// slots.
	/// </summary>
	public short[][,] offensiveFormations;
	/// <summary>
	/// Indexed [defensive formation, column]; several cells share one array, so changing a cell's
	/// contents in place changes it for all of them.
	/// </summary>
	public short[,][,] defensiveFormations;
	
	// Route patterns: blockType, then (x, z, speed) steps from the player's own spot. x points to
	// the player's side of the ball (right for a player in the middle), so a flipped play mirrors.
	private const int BLK = 0, RBK = 1, GO = 2, SLANT = 3, OUT = 4, DIG = 5, CURL = 6, POST = 7, CORNER = 8,
		FLAT = 9, DROP = 10, HAND = 11, DIVE = 12, SWEEP = 13, OFFT = 14, LEAD = 15, SWING = 16, STAY = 17,
		HOLD = 18, COVER = 19, RELEASE = 20, ONSIDE = 21, COVERR = 22;
	/// <summary>
	/// The row index is the route constant above, so a new route must go in at its constant's
	/// position. Off clones a row before rewriting it, so this table keeps its relative steps.
	/// </summary>
	private static readonly short[][] routes = {
		new short[] {2, 0,-2,0},
		new short[] {1, 0,3,0},
		new short[] {0, 0,30,0},
		new short[] {0, 0,3,0, -6,10,0},
		new short[] {0, 0,10,0, 6,10,0},
		new short[] {0, 0,12,0, -10,12,0},
		new short[] {0, 0,12,0, -1,9,0},
		new short[] {0, 0,12,0, -8,30,0},
		new short[] {0, 0,12,0, 8,24,0},
		new short[] {0, 6,1,0, 12,4,0},
		new short[] {2, 0,-4,0},
		new short[] {1, 0,-2,0},
		new short[] {0, 0,4,0, 0,14,0},
		new short[] {0, 8,3,0, 14,12,0},
		new short[] {0, 3,5,0, 5,14,0},
		new short[] {1, 2,7,0},
		new short[] {0, 8,2,0, 14,6,0},
		new short[] {2, 0,-1,0},
		new short[] {2, 0,0,0},
		new short[] {1, 0,40,0},
		new short[] {1, 0,3,0, 0,30,0},
		new short[] {1, 0,10,0},
		new short[] {1, 6,40,0}
	};
	
	// Offensive plays from scrimmage: type, hand-off frame, hand-off slot, then the 11 routes.
	private static readonly int[][] offTemplates = {
		new int[] {1,30,10, RBK,RBK,RBK,RBK,RBK,HAND, RBK,RBK,RBK,LEAD,DIVE},
		new int[] {1,25,10, RBK,RBK,RBK,RBK,RBK,HAND, RBK,RBK,RBK,LEAD,SWEEP},
		new int[] {1,30,10, RBK,RBK,RBK,RBK,RBK,HAND, RBK,RBK,RBK,LEAD,OFFT},
		new int[] {2,0,0, BLK,BLK,BLK,BLK,BLK,DROP, SLANT,SLANT,CURL,SLANT,STAY},
		new int[] {2,0,0, BLK,BLK,BLK,BLK,BLK,DROP, GO,GO,DIG,POST,SWING},
		new int[] {2,0,0, BLK,BLK,BLK,BLK,BLK,DROP, OUT,OUT,FLAT,CURL,STAY},
		new int[] {2,0,0, BLK,BLK,BLK,BLK,BLK,DROP, POST,GO,CORNER,GO,STAY},
		new int[] {2,0,0, BLK,BLK,BLK,BLK,BLK,DROP, CURL,CURL,FLAT,SLANT,SWING}
	};
	/// <summary>
	/// Maps an offensive group to its column: groups 0 to 6 play from scrimmage, 7 punt, 8 field
	/// goal, 9 kickoff. Off writes it into header entry 3, and it matches the second index of
	/// defensiveFormations.
	/// </summary>
	private static readonly int[] groupColumn = {0, 0, 0, 0, 0, 0, 0, 1, 2, 3};
	
	// Defensive assignments: R rushes through the player's own lane, 6 to 10 cover that receiver
	// man to man, Z* hold a zone, KR* hold a kick return lane (left, middle, right), RET goes to
	// the ball.
	private const int R = 0, ZDL = 20, ZDR = 21, ZDM = 22, ZFL = 23, ZFR = 24, ZHL = 25, ZHR = 26, ZHM = 27,
		KRL = 31, KRM = 32, KRR = 33, RET = 40;
	// Zones in whole units: left x, right x, near z, far z, home x, home z.
	private static readonly short[][] zones = {
		Zone(-13,-1, 6,22, -6,9), Zone(1,13, 6,22, 6,9), Zone(-5,5, 7,24, 0,11), Zone(-13,-5, -1,6, -9,3),
		Zone(5,13, -1,6, 9,3), Zone(-7,0, 1,8, -3,4), Zone(0,7, 1,8, 3,4), Zone(-3,3, 1,8, 0,5)
	};
	/// <summary>
	/// The row position is the template number DefList takes; entry i is the order for defensive
	/// slot i.
	/// </summary>
	private static readonly int[][] defTemplates = {
		new int[] {R,R,R,R, 10,ZHM,8, 6,ZDM,9,7},
		new int[] {R,R,R,R, ZHL,ZHM,ZHR, ZFL,ZDR,ZDL,ZFR},
		new int[] {R,R,R,R, ZFL,ZHM,ZHR, ZDL,ZFR,ZDM,ZDR},
		new int[] {R,R,R,R, R,R,ZHM, 6,ZDM,9,7},
		new int[] {R,R,R,R, R,R,R, 6,8,9,7},
		new int[] {R,R,R,R, R,ZHM,R, 6,ZHR,ZHL,7},
		new int[] {R,R,R,ZHM, ZFL,ZHM,ZFR, ZDL,ZDM,ZDM,ZDR},
		new int[] {R,R,R,R, R,10,8, 6,R,9,7}
	};
	
	// Formation spots: roster slot, x, z, stance for each of the 11 slots.
	private static readonly int[] line = {9,-4,0,1, 10,-2,0,1, 11,0,0,1, 12,2,0,1, 13,4,0,1};
	/// <summary>
	/// front fills slots 0 to 3 and secondary fills slots 7 to 10, so a formation using both
	/// supplies three spots of its own in between.
	/// </summary>
	private static readonly int[] front = {16,-6,0,1, 17,-2,0,1, 18,2,0,1, 19,6,0,1};
	private static readonly int[] secondary = {24,-18,6,3, 27,6,12,3, 26,-6,12,3, 25,18,6,3};
	
	/// <summary>
	/// Order matters: Off reads offensiveFormations and DefList reads defensiveFormations, so both
	/// tables are built before any play list.
	/// </summary>
	void Awake () {
		offensiveFormations = new short[][,] {
			F(line, new int[] {0,0,-1,2, 3,-18,0,0, 4,18,-1,0, 8,6,0,1, 5,-12,-1,0, 1,0,-7,0}),
			F(line, new int[] {0,0,-5,0, 3,-18,0,0, 4,18,-1,0, 8,6,0,1, 5,-12,-1,0, 1,3,-5,0}),
			F(line, new int[] {0,0,-5,0, 3,-18,0,0, 4,18,0,0, 5,12,-1,0, 6,-12,-1,0, 7,-3,-5,0}),
			F(line, new int[] {0,0,-1,2, 3,-18,0,0, 4,18,-1,0, 8,6,0,1, 2,0,-4,0, 1,0,-7,0}),
			F(line, new int[] {0,0,-1,2, 3,-18,0,0, 4,18,-1,0, 8,6,0,1, 2,-3,-5,0, 1,3,-5,0}),
			F(line, new int[] {0,0,-1,2, 3,-18,0,0, 4,18,0,0, 5,13,-1,0, 6,8,-1,0, 1,0,-7,0}),
			F(line, new int[] {0,0,-1,2, 4,-6,0,1, 3,16,-1,0, 8,6,0,1, 2,0,-4,0, 1,0,-7,0}),
			F(line, new int[] {0,1,-10,0, 14,0,-12,0, 3,-18,0,0, 8,-6,0,1, 2,0,-5,0, 4,18,0,0}),
			F(line, new int[] {0,1,-7,0, 15,-3,-10,0, 8,-6,0,1, 1,6,0,1, 2,-8,-1,1, 3,8,-1,1}),
			F(new int[] {20,-18,-2,0, 21,-14,-2,0, 24,-10,-2,0, 25,-6,-2,0, 22,-3,-2,0, 29,18,-2,0,
				15,-2,-6,0, 23,3,-2,0, 26,6,-2,0, 27,10,-2,0, 28,14,-2,0})
		};
		
		// Column-0 set-ups for defensive formations 0 to 6, by index; each comes to 44 values, so
		// F fills all 11 slots.
		short[][,] scrimmage = {
			F(front, new int[] {20,-10,0,1, 21,-3,5,3, 22,3,5,3, 24,-18,6,3, 23,10,0,1, 26,0,12,3, 25,18,6,3}),
			F(front, new int[] {20,-10,0,1, 21,-5,5,3, 22,0,5,3, 24,-18,6,3, 23,5,5,3, 26,0,12,3, 25,18,6,3}),
			F(front, new int[] {20,-7,5,3, 21,-2,5,3, 22,2,5,3, 24,-18,6,3, 23,7,5,3, 26,0,12,3, 25,18,6,3}),
			F(front, new int[] {20,-5,5,3, 21,0,5,3, 22,5,5,3}, secondary),
			F(new int[] {16,-4,0,1, 17,0,0,1, 18,4,0,1, 23,-8,1,3, 20,-3,5,3, 21,3,5,3, 22,8,1,3}, secondary),
			F(front, new int[] {20,-3,5,3, 21,3,5,3, 28,12,5,3}, secondary),
			F(front, new int[] {20,0,5,3, 29,-12,5,3, 28,12,5,3}, secondary)
		};
		short[,] puntReturn = F(front, new int[] {20,-10,0,1, 21,10,0,1, 22,0,5,3, 24,-18,2,3, 27,0,14,3, 26,0,40,0, 25,18,2,3});
		short[,] fgReturn = F(new int[] {16,-5,0,1, 17,-2,0,1, 18,2,0,1, 19,5,0,1, 20,-8,0,1, 21,8,0,1, 22,-1,4,3,
			24,-10,1,3, 23,1,4,3, 26,0,20,3, 25,10,1,3});
		short[,] kickReturn = F(new int[] {20,-16,12,0, 21,-8,12,0, 16,0,12,0, 22,8,12,0, 23,16,12,0,
			24,-12,36,0, 25,-4,36,0, 26,4,36,0, 27,12,36,0, 28,0,64,0, 29,0,52,0});
		short[,] handsTeam = F(new int[] {20,-16,12,0, 21,-12,12,0, 16,-8,12,0, 17,-4,12,0, 18,0,12,0, 19,4,12,0,
			22,8,12,0, 23,12,12,0, 24,16,12,0, 25,0,30,0, 26,0,22,0});
		
		// Every defensive formation has a set-up against every column, so any pairing a picker can
		// make lines up.
		defensiveFormations = new short[10, 4][,];
		// Formations 7 to 9 have no scrimmage set-up of their own and borrow the 4-3 at index 3;
		// only formation 9 meets kickoffs with handsTeam.
		for (int d = 0; d < 10; d++) {
			if (d < 7) { defensiveFormations[d, 0] = scrimmage[d]; }
			else { defensiveFormations[d, 0] = scrimmage[3]; }
			defensiveFormations[d, 1] = puntReturn;
			defensiveFormations[d, 2] = fgReturn;
			if (d == 9) { defensiveFormations[d, 3] = handsTeam; }
			else { defensiveFormations[d, 3] = kickReturn; }
		}
		
		// The numbers after the group are rows of offTemplates: single back gets templates 0, 1,
		// 3, 4, 5 and 6, so singleBackPlays[2] is template 3.
		singleBackPlays = OffList(0, 0,1,3,4,5,6);
		shotgunPlays = OffList(1, 2,7,3,4,5,6);
		spreadPlays = OffList(2, 0,3,4,5,6,7);
		iFormPlays = OffList(3, 0,1,2,3,4,6);
		splitBackPlays = OffList(4, 0,2,1,5,7,4);
		tripsPlays = OffList(5, 1,3,4,5,6,7);
		goalLinePlays = OffList(6, 0,2,1,7,3,5);
		
		// Likewise rows of defTemplates, each expanded against the formation's column-0 set-up.
		sixTwoPlays = DefList(0, 5,7,0,3,4,1);
		fiveThreePlays = DefList(1, 5,0,1,3,4,2);
		fourFourPlays = DefList(2, 0,1,3,5,2,4);
		fourThreePlays = DefList(3, 0,1,2,3,4,6);
		threeFourPlays = DefList(4, 0,1,2,3,4,6);
		nicklePlays = DefList(5, 0,1,2,3,6,4);
		dimePlays = DefList(6, 0,1,2,6,3,4);
		
		// Special plays go through Off directly; group 8 takes column 2 from groupColumn, and
		// HOLD's single (0, 0) step keeps slots 5 and 6 on their spots.
		spc_fieldGoal = Off(8, new int[] {3,0,0, BLK,BLK,BLK,BLK,BLK,HOLD, HOLD,BLK,BLK,BLK,BLK});
		spc_punt = Off(7, new int[] {4,0,0, RELEASE,RELEASE,RELEASE,RELEASE,RELEASE,HOLD, HOLD,COVER,BLK,BLK,COVER});
		spc_puntProtect = Off(7, new int[] {4,0,0, BLK,BLK,BLK,BLK,BLK,HOLD, HOLD,RELEASE,BLK,BLK,RELEASE});
		spc_kickoffMid = Off(9, new int[] {5,0,0, COVER,COVER,COVER,COVER,COVER,COVER, HOLD,COVER,COVER,COVER,COVER});
		spc_kickoffRight = Off(9, new int[] {5,0,0, COVERR,COVERR,COVERR,COVERR,COVERR,COVERR, HOLD,COVERR,COVERR,COVERR,COVERR});
		spc_onsideKick = Off(9, new int[] {5,0,0, ONSIDE,ONSIDE,ONSIDE,ONSIDE,ONSIDE,ONSIDE, HOLD,ONSIDE,ONSIDE,ONSIDE,ONSIDE});
		specialOffPlays = new short[][][] {spc_fieldGoal, spc_punt, spc_puntProtect};
		kickoffPlays = new short[][][] {spc_kickoffMid, spc_kickoffRight, spc_onsideKick};
		
		// Each special defence names its own set-up instead of reading defensiveFormations, so the
		// formation number in its header and the spots it uses are chosen separately.
		dspc_fgBlock = Def(7, fgReturn, new int[] {R,R,R,R, R,R,R, R,R,RET,R});
		dspc_puntBlock = Def(7, puntReturn, new int[] {R,R,R,R, R,R,R, 7,R,RET,10});
		dspc_kickRetLeft = Def(8, kickReturn, new int[] {KRL,KRL,KRL,KRL,KRL,KRL,KRL,KRL,KRL,RET,KRL});
		dspc_kickRetMid = Def(8, kickReturn, new int[] {KRM,KRM,KRM,KRM,KRM,KRM,KRM,KRM,KRM,RET,KRM});
		dspc_kickRetRight = Def(8, kickReturn, new int[] {KRR,KRR,KRR,KRR,KRR,KRR,KRR,KRR,KRR,RET,KRR});
		dspc_kickRetOnside = Def(9, handsTeam, new int[] {RET,RET,RET,RET,RET,RET,RET,RET,RET,RET,RET});
		// The third entry, a punt return with zones, exists only in this list and has no field of
		// its own.
		specialDefPlays = new short[][][] {dspc_fgBlock, dspc_puntBlock,
			Def(7, puntReturn, new int[] {R,R,R,R, ZHL,ZHR,ZHM, 7,ZDM,RET,10})};
		kickReturnPlays = new short[][][] {dspc_kickRetLeft, dspc_kickRetMid, dspc_kickRetRight};
		
		// The computer's banks, drawn from the lists above.
		off_goal = goalLinePlays;
		// Entries are picked by position: iFormPlays[0], singleBackPlays[0] and splitBackPlays[0]
		// are template 0, and goalLinePlays[1] is template 2; reordering a list's template numbers
		// changes what the computer calls.
		off_shortRun = new short[][][] {iFormPlays[0], singleBackPlays[0], splitBackPlays[0], goalLinePlays[1]};
		off_shortPass = new short[][][] {singleBackPlays[2], shotgunPlays[1], splitBackPlays[4], tripsPlays[1]};
		off_midRun = new short[][][] {iFormPlays[1], iFormPlays[2], singleBackPlays[1], splitBackPlays[1], shotgunPlays[0], tripsPlays[0]};
		off_midPass = new short[][][] {singleBackPlays[4], shotgunPlays[4], splitBackPlays[3], tripsPlays[3], spreadPlays[3]};
		off_long = new short[][][] {iFormPlays[4], singleBackPlays[3], shotgunPlays[3], tripsPlays[2], spreadPlays[2]};
		off_bomb = new short[][][] {iFormPlays[5], singleBackPlays[5], shotgunPlays[5], tripsPlays[4], spreadPlays[4]};
		
		// The defensive banks work the same way: def_goal's sixTwoPlays[0] is defTemplates row 5.
		def_goal = new short[][][] {sixTwoPlays[0], sixTwoPlays[1], fiveThreePlays[0], sixTwoPlays[4]};
		def_shortRun = new short[][][] {fourFourPlays[3], fiveThreePlays[3], fourThreePlays[3], sixTwoPlays[3]};
		def_shortPass = new short[][][] {fourThreePlays[0], nicklePlays[0], fourFourPlays[0], threeFourPlays[0]};
		def_midRun = new short[][][] {fourFourPlays[2], fourThreePlays[4], threeFourPlays[3], fourFourPlays[0]};
		def_midPass = new short[][][] {fourThreePlays[1], fourThreePlays[2], nicklePlays[1], threeFourPlays[2], nicklePlays[2]};
		def_long = new short[][][] {nicklePlays[2], dimePlays[1], dimePlays[2], threeFourPlays[1]};
		def_prevent = new short[][][] {dimePlays[3], nicklePlays[4], fourThreePlays[5], threeFourPlays[5]};
	}
	
	/// <summary>
	/// Lays the parts end to end and puts every four values into one slot column, at row n % 4 and
	/// column n / 4. With line first, {9,-4,0,1} becomes slot 0, and the next part's first four
	/// values become slot 5. The parts may total at most 44 values; fewer leave the trailing slots
	/// at zero.
	/// </summary>
	private static short[,] F (params int[][] parts) {
		short[,] f = new short[4, 11];
		int n = 0;
		foreach (int[] part in parts) {
			for (int i = 0; i < part.Length; i++, n++) { f[n % 4, n / 4] = (short)part[i]; }
		}
		return f;
	}
	
	/// <summary>
	/// Corners come in the order far-left, far-right, near-left, near-right, after type 2 and
	/// before the home spot: Zone(-13,-1,6,22,-6,9) gives {2,-13,22,-1,22,-13,6,-1,6,-6,9}.
	/// </summary>
	private static short[] Zone (int x1, int x2, int z1, int z2, int hx, int hz) {
		return new short[] {2, (short)x1, (short)z2, (short)x2, (short)z2, (short)x1, (short)z1, (short)x2, (short)z1, (short)hx, (short)hz};
	}
	
	private short[][] Off (int group, int[] t) {
		short[,] f = offensiveFormations[group];
		short[][] play = new short[12][];
		play[0] = new short[] {(short)t[0], (short)t[1], (short)t[2], (short)groupColumn[group], (short)group};
		for (int i = 0; i < 11; i++) {
			// Cloned because the steps are rewritten below; without the clone, the shared routes
			// row would be shifted again by every later play.
			short[] p = (short[])routes[t[i + 3]].Clone();
			// side mirrors x for slots left of the ball, and an x of 0 counts as right. Slot 6 of
			// single back stands at x -18, so SLANT's steps (0,3) and (-6,10) become (-18,3) and
			// (-12,10), toward the middle.
			int side = f[1, i] < 0 ? -1 : 1;
			// j walks the steps; index 0 and each speed are left as the route had them.
			for (int j = 1; j < p.Length; j += 3) {
				p[j] = (short)(f[1, i] + p[j] * side);
				p[j + 1] = (short)(f[2, i] + p[j + 1]);
			}
			play[i + 1] = p;
		}
		return play;
	}
	
	private short[][][] OffList (int group, params int[] t) {
		short[][][] list = new short[t.Length][][];
		for (int i = 0; i < t.Length; i++) { list[i] = Off(group, offTemplates[t[i]]); }
		return list;
	}
	
	/// <summary>
	/// Turns each code into an order: R gives {3, own x, -8}; 1 to 10 give {1, offensive slot, own
	/// slot}; zone codes give their zones row; kick-return codes give {3, x, z}, shifted by lane;
	/// RET gives {4, 0}.
	/// </summary>
	private static short[][] Def (int formation, short[,] f, int[] a) {
		short[][] play = new short[12][];
		play[0] = new short[] {(short)formation};
		// Zone rows are not copied, so every play using a zone holds the same array. For a kick
		// return, KRL on kickReturn slot 0 at x -16 gives -16 / 2 + (31 - 32) * 3 = -11, and z
		// stays 12.
		for (int i = 0; i < 11; i++) {
			int c = a[i];
			if (c == R) { play[i + 1] = new short[] {3, f[1, i], -8}; }
			else if (c < 11) { play[i + 1] = new short[] {1, (short)c, (short)i}; }
			else if (c < KRL) { play[i + 1] = zones[c - ZDL]; }
			else if (c < RET) { play[i + 1] = new short[] {3, (short)(f[1, i] / 2 + (c - KRM) * 3), f[2, i]}; }
			else { play[i + 1] = new short[] {4, 0}; }
		}
		return play;
	}
	
	private short[][][] DefList (int formation, params int[] t) {
		short[][][] list = new short[t.Length][][];
		for (int i = 0; i < t.Length; i++) { list[i] = Def(formation, defensiveFormations[formation, 0], defTemplates[t[i]]); }
		return list;
	}
}
