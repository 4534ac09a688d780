/*
 * Moves a Unity camera rig that follows the ball, or whoever holds it, in either Normal or Coach
 * framing. SetCameraType places the child camera and the two player labels for the chosen mode,
 * then calls setNewCamPos. setNewCamPos stores offsets from the ball spot, and FixedUpdate reuses
 * them every physics step. FixedUpdate picks a goal position from the game state in mainScript,
 * lerps the rig toward it and, outside Coach mode, turns the rig toward the target. shakeOnce
 * starts a fading shake that takes over the follow until it ends.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour 
{
    public GameSetup mainScript;
    public Transform target;
    
    /// <summary>
    /// Offset from the ball spot (ballOnHash, 0, ballOn) to the rig, set in setNewCamPos; its
    /// length is kept in relCameraPosMag.
    /// </summary>
    private Vector3 relCameraPos;
    /// <summary>
    /// In Normal mode this is measured from a point 20 units down the z axis from the ball spot, so
    /// it trails much further behind.
    /// </summary>
    private Vector3 relPassCameraPos;
    private float relCameraPosMag;
    private Vector3 newPos;
    public float smooth = 5.5f;
    private Vector3 shakeSmoothV =  Vector3.zero; //used internally by unity
    private float shakeMagn;
    private float shakeDur;
    private float shakeSmooth;
    private float shakeTime;
    private bool doShake;
    private bool continuousShake;
    public CameraType cameraType;
    public UILabel cameraToggleTxt;

    public Transform trans;
    public Transform cameraTrans;
    private Vector3 hotRouteCamAdj;
    private Vector3 playerViewAdj;

    public void init()
    {
        doShake = false;
    }

    void Start()
    {
        // playerViewAdj is subtracted during a play with a holder, lowering the rig 0.25 and
        // moving it 1.75 forward; hotRouteCamAdj lifts it 6 and pulls it back 5 while a hot route
        // is being picked.
        playerViewAdj = new Vector3 (0,0.25f,-1.75f);
        hotRouteCamAdj = new Vector3 (0, 6, -5);
    }

    public void ToggleCameraType()
    {
        if (cameraType == CameraType.Coach) {
            SetCameraType(CameraType.Normal);
            cameraToggleTxt.text = "SIDELINE VIEW";
        } else {
            SetCameraType(CameraType.Coach);
            cameraToggleTxt.text = "PLAYER VIEW";
        }
    }

    public void SetCameraType(CameraType c)
    {
        cameraType = c;

        mainScript.playerTxtTrans.localEulerAngles = Vector3.zero;
        mainScript.playerTxtP2Trans.localEulerAngles = Vector3.zero;

        if (cameraType == CameraType.Normal) {
            cameraTrans.localRotation = Quaternion.identity;
            cameraTrans.localPosition = Vector3.zero;
            mainScript.playerTxtTrans.localPosition = 
                new Vector3 (0, 0.15f, -0.5f);
            mainScript.playerTxtP2Trans.localPosition = 
                new Vector3 (0, 0.15f, -0.5f);
        } else if (cameraType == CameraType.Coach) {
            // The child camera sits 8 units to one side, pitched 48 degrees and turned to face
            // across the field; the side follows userIsHomeTeam.
            if (mainScript.userIsHomeTeam) {
                cameraTrans.localPosition = new Vector3 (-8, 0, 0);
                cameraTrans.localEulerAngles = new Vector3 (48, 90, 0);
            } else {
                cameraTrans.localPosition = new Vector3 (8, 0, 0);
                cameraTrans.localEulerAngles = new Vector3 (48, -90, 0);
            }

            // The rig rotation is cleared because SmoothLookAt does not run in Coach mode, so any
            // earlier look rotation would otherwise stay.
            trans.rotation = Quaternion.identity;

            mainScript.playerTxtTrans.localPosition = 
                new Vector3 (0, 0.5f, -1);
            mainScript.playerTxtP2Trans.localPosition = 
                new Vector3 (0, 0.5f, -1);
        } 

        // Recomputes the stored offsets for the new mode.
        setNewCamPos(mainScript.ballOn);
    }

    public void setNewCamPos(float ballOnPos)
    {
        if (cameraType == CameraType.Coach) {
            trans.position = new Vector3(0,6, ballOnPos + 1);
        } else {
            // The ball's x is clamped to [-1.7, 1.7], so a ball at x = 3 gives camX = 1.7.
            float camX = mainScript.ballScript.trans.position.x;
            if (camX > 1.7f) {
                camX = 1.7f;
            } else if (camX <= -1.7f) {
                camX = -1.7f;
            }
            trans.position = new Vector3 (camX, 7, ballOnPos - 7.5f);
        }

        // Example in Normal mode with the hash and ball x at 0 and ballOn = 30: the rig is at (0,
        // 7, 22.5), relCameraPos is (0, 7, -7.5) with length about 10.26, and relPassCameraPos is
        // (0, 7, -27.5).
        Vector3 originPos = new Vector3(mainScript.ballOnHash, 0, mainScript.ballOn);
        relCameraPos = trans.position - originPos;
        relCameraPosMag = relCameraPos.magnitude;
        if (cameraType == CameraType.Coach) {
            relPassCameraPos = trans.position - originPos;
        } else {
            relPassCameraPos = trans.position -
                (originPos + Vector3.forward * 20);
        }
    }

    void FixedUpdate()
    {
        target = getCamTargetTrans();

        if (cameraType == CameraType.Coach) {
            newPos = target.position + relCameraPos * 0.8f;
        } else {
            // With the target at (0, 0, 30) and the example offsets: camPos is (0, 10.26, 35) and
            // passPos is (0, 7, 2.5). A 0.6 blend gives adjCamPos (0, 8.96, 22). Subtracting (0,
            // -3, 7) gives the review spot (0, 11.96, 15).
            Vector3 camPos = target.position + Vector3.up * relCameraPosMag + Vector3.forward * 5;
            Vector3 passPos = target.position + relPassCameraPos;
            Vector3 adjCamPos = Vector3.Lerp(passPos, camPos, 0.6f);
            Vector3 adjPlayReview = adjCamPos - new Vector3(0,-3,7);

            if(doShake) {
                float shakeCalc = shakeTime/shakeDur;

                var shakePos = trans.position + Random.insideUnitSphere * shakeMagn * shakeCalc;
                trans.position = Vector3.SmoothDamp(trans.position, shakePos,
                                                    ref shakeSmoothV, shakeSmooth);

                shakeTime -= Time.deltaTime;
                if (shakeTime < 0) {
                    doShake = false;
                }
            } else if (mainScript.turnover || mainScript.ballState == 6) {
                newPos = adjPlayReview;
            } else if (!mainScript.playActive) {
                newPos = target.position + relCameraPos * 0.8f;

                if (mainScript.hotRouteScript.selectingHTRec) {
                    newPos += hotRouteCamAdj;
                }

            } else if (mainScript.ballHolder != null && 
                       !mainScript.convergeOnBall) {
                newPos = adjCamPos;
            } else if (mainScript.ballHolder != null) {
                newPos = target.position + relCameraPos * 0.3f - playerViewAdj;
            } else {
                newPos = target.position + relCameraPos * 0.3f;
            }
        }

        // Each step moves the given fraction of the remaining distance; for example, 5.5 times a
        // 0.02 s step is 11%.
        trans.position = Vector3.Lerp(
            trans.position, newPos, smooth * Time.deltaTime);

        //Smooth rotation
        if (cameraType != CameraType.Coach) {
            SmoothLookAt();
        }
    }

    Transform getCamTargetTrans()
    {
        if (mainScript.ballHolder != null) {
            return mainScript.ballHolderScript.trans;
        } else {
            return mainScript.ballScript.trans;
        }
    }

    /// <summary>
    /// Only the position is set here; the stored offsets keep their old values.
    /// </summary>
    public void resetCamera()
    {
        trans.position = new Vector3(mainScript.ballOnHash, 8.2f, mainScript.ballOn - 7);
    }

    public float GetXRotation()
    {
        // In Coach mode the rig rotation is the identity, so the child's local angles are the real
        // view angles.
        if (cameraType == CameraType.Coach)
            return cameraTrans.localEulerAngles.x;
        else
            return trans.eulerAngles.x;
    }

    public float GetYRotation()
    {
        if (cameraType == CameraType.Coach)
            return cameraTrans.localEulerAngles.y;
        else
            return trans.eulerAngles.y;
    }

    /// <summary>
    /// Each call restarts the shake at full size.
    /// </summary>
    public void shakeOnce(float magnitude, float duration, float smoothing)
    {
        shakeMagn = magnitude;
        shakeDur = duration;
        shakeTime = shakeDur;
        shakeSmooth = smoothing;
        doShake = true;
    }

    void SmoothLookAt()
    {
        Vector3 relativePos = target.position - trans.position;
        Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
        trans.rotation = Quaternion.Lerp(trans.rotation, rotation, smooth * Time.deltaTime);
    }
}
