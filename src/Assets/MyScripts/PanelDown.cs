/*
 * Runs a bottom tool panel with two rotating colour wheels (pen and background), an easer toggle
 * and a sliding panel_uigears, all driven by mouse input and by global Messenger messages. Start
 * subscribes to the messages and rescales the panel, and OnEnable/OnDisable attach the press and
 * release handlers of the two wheel buttons. While a wheel is held, Update measures each frame's
 * mouse movement and passes a signed distance and the frame time to penColorRotation or
 * bgColorRotation. Those methods pick a step count from the speed, move a 1-based colour index
 * with wraparound and tween the wheel. When the tween finishes, the colour for the new index is
 * broadcast. Both wheels share beforeV2, and each press resets it.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PanelDown : MonoBehaviour
{
    /// <summary>
    /// 1-based index into the 30 entries of getPenColor(). The rotation code wraps it back into
    /// 1..30, and it starts at entry 19.
    /// </summary>
    public int penColorNum = 19;
    /// <summary>
    /// 1-based index into the 8 entries of getBgColor(). The rotation code wraps it back into 1..8,
    /// and it starts at entry 5.
    /// </summary>
    public int bgColorNum = 5;
    public GameObject p1;
    public GameObject erweima;
    public GameObject easerAnima;
    /// <summary>
    /// penColor carries the tk2dButton and MeshCollider that take presses; penColorSE is the
    /// transform that actually turns, and its tween state gates further steps.
    /// </summary>
    public GameObject penColor;
    public GameObject penColorSE;
    /// <summary>
    /// Same split as the pen wheel: bgColor receives presses and bgColorSE is rotated.
    /// </summary>
    public GameObject bgColor;
    public GameObject bgColorSE;
    /// <summary>
    /// Set on button down, unless paused, and cleared on button up; Update polls them to know which
    /// wheel to drive.
    /// </summary>
    private bool isPressPenColor = false;
    private bool isPressBgColor = false;
    /// <summary>
    /// Previous-frame mouse position shared by both wheels. Each press overwrites it, so the first
    /// delta is measured from the press point.
    /// </summary>
    private Vector2 beforeV2, currentV2;
    /// <summary>
    /// Set true on release and set false again by onCompletePenColor / onCompleteBgColor when a
    /// rotation tween finishes.
    /// </summary>
    private bool isSendPenColor = false;
    private bool isSendBgColor = false;
    /// <summary>
    /// 0 or 1. onEaser flips it after its flip animation, and Update drops it from 1 back to 0 on a
    /// click away from "title".
    /// </summary>
    private int easerState = 0;
    public GameObject easer;
    /// <summary>
    /// Mirrors the last "pause" message. It blocks new wheel presses, and onPause enables or
    /// disables the easer button to match.
    /// </summary>
    private bool isPause = false;
    public GameObject fenbi1;
    public GameObject fenbi2;
    /// <summary>
    /// Slid along local Y between 0 and -3 by the touch, screenshot and inCome handlers.
    /// </summary>
    public GameObject panel_uigears;
    // Use this for initialization
    void Start()
    {
        // The bool payloads of "pause", "eye" and "screenShot" select the on/off branches in their
        // handlers. UIAlignment runs once, after the subscriptions.
        Messenger.AddListener<bool>("pause", onPause);
        Messenger.AddListener<bool>("eye", onChangeEye);
        Messenger.AddListener("touchIn", touchIn);
        Messenger.AddListener("touchOut", touchOut);
        Messenger.AddListener<bool>("screenShot", onScreenShot);
        UIAlignment();
    }

    void OnEnable()
    {
        // Each += here has a matching -= in OnDisable, so disabling and re-enabling the object
        // does not attach the handlers twice.
        penColor.GetComponent<tk2dButton>().ButtonDownEvent += onPresspenColorDown;
        penColor.GetComponent<tk2dButton>().ButtonUpEvent += onPresspenColorUp;
        bgColor.GetComponent<tk2dButton>().ButtonDownEvent += onPressbgColorDown;
        bgColor.GetComponent<tk2dButton>().ButtonUpEvent += onPressbgColorUp;
    }
    void OnDisable()
    {
        penColor.GetComponent<tk2dButton>().ButtonDownEvent -= onPresspenColorDown;
        penColor.GetComponent<tk2dButton>().ButtonUpEvent -= onPresspenColorUp;
        bgColor.GetComponent<tk2dButton>().ButtonDownEvent -= onPressbgColorDown;
        bgColor.GetComponent<tk2dButton>().ButtonUpEvent -= onPressbgColorUp;
    }
    void Update()
    {
        // Only moves where both axes change the same way count for the pen wheel: up-right is
        // positive and down-left is negative. Mixed moves such as right-and-down are ignored.
        // Example: a move from (100,100) to (106,108) gives d=(6,8), magnitude 10, and calls
        // penColorRotation(10, dt).
        if (isPressPenColor)
        {
            currentV2 = Input.mousePosition;
            if (!currentV2.Equals(beforeV2))
            {
                Vector2 d = currentV2 - beforeV2;
                if ((d.x > 0) && (d.y > 0))
                {
                    penColorRotation(d.magnitude, Time.deltaTime);
                }
                else if ((d.x < 0) && (d.y < 0))
                {
                    penColorRotation(-d.magnitude, Time.deltaTime);
                }
            }
            else
            {

            }
            // Updated every frame while held, so each delta is per-frame movement, not distance
            // from the press point. This makes v in the rotation methods a per-frame speed.
            beforeV2 = currentV2;
        }
        if (isPressBgColor)
        {
            currentV2 = Input.mousePosition;
            if (!currentV2.Equals(beforeV2))
            {
                Vector2 d = currentV2 - beforeV2;
                // The background wheel uses the opposite diagonal: right-and-down is positive and
                // left-and-up is negative.
                if ((d.x > 0) && (d.y < 0))
                {
                    bgColorRotation(d.magnitude, Time.deltaTime);
                }
                else if ((d.x < 0) && (d.y > 0))
                {
                    bgColorRotation(-d.magnitude, Time.deltaTime);
                }
            }
            else
            {

            }
            beforeV2 = currentV2;
        }
                  // In state 1 the next left click closes the easer again, unless the ray hits an
                  // object named "title".
                  if (easerState == 1)
        {
                      if (Input.GetMouseButtonDown(0))
                      {
                          // Needs a camera tagged as main. The ray only hits objects with 3D
                          // colliders.
                          Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                          RaycastHit hitInfo;
                          if (Physics.Raycast(ray, out hitInfo))
                          {
                              GameObject gameOject = hitInfo.collider.gameObject;
                              // Any hit other than "title" runs the same close sequence as a miss.
                              // easerState becomes 0 at once here, while onEaser changes it only
                              // after its animation.
                              if (gameOject.name.Equals("title") == false)
                              {
                                  easerState = 0;
                                  easerAnima.GetComponent<tk2dSpriteAnimator>().Play();
                                  easer.GetComponent<tk2dButton>().enabled = false;
                                  // Card-flip effect: rotate to -90 on X over 0.12 s with the
                                  // button disabled, then swap to sprite "easeT1", snap to +90 and
                                  // rotate back to 0 over 0.05 s. Re-enabling the button in the
                                  // callback prevents presses mid-flip.
                                  easer.transform.DORotate(new Vector3(-90, 0, 0), 0.12f).OnComplete(delegate() {
                                      easer.GetComponent<tk2dButton>().enabled = true;
                                      easer.GetComponent<tk2dSprite>().SetSprite("easeT1");
                                      easer.transform.localEulerAngles = new Vector3(90,0,0);
                                      easer.transform.DORotate(new Vector3(0,0,0),0.05f);
                                  });
                              }
                          }
                          else
                          {
                              // No collider under the pointer: close the easer exactly as in the
                              // non-"title" hit case.
                              easerState = 0;
                              easerAnima.GetComponent<tk2dSpriteAnimator>().Play();
                              easer.GetComponent<tk2dButton>().enabled = false;
                              easer.transform.DORotate(new Vector3(-90, 0, 0), 0.12f).OnComplete(delegate() {
                                  easer.GetComponent<tk2dButton>().enabled = true;
                                  easer.GetComponent<tk2dSprite>().SetSprite("easeT1");
                                  easer.transform.localEulerAngles = new Vector3(90, 0, 0);
                                  easer.transform.DORotate(new Vector3(0, 0, 0), 0.05f);
                              });
                          }
                      }
                  }


    }
    private void UIAlignment()
    {
        // Multiplies the panel's X and Y scale by UIadaptation.getOnly() and sets Z to 1. This
        // runs only once, from Start, so the factor is not applied repeatedly.
        gameObject.transform.localScale = new Vector3(UIadaptation.getOnly() * gameObject.transform.localScale.x, UIadaptation.getOnly() * gameObject.transform.localScale.y, 1);

        //alignment
        Vector3 myP = p1.transform.position;
        // p1 and erweima are taken out of the panel's hierarchy. Their world positions are saved
        // and restored, so they stay put but no longer follow the panel's scale or moves.
        p1.transform.parent = null;
        p1.transform.position = myP;
        myP = erweima.transform.position;
        erweima.transform.parent = null;
        erweima.transform.position = myP;
        // Of the two scale assignments, the second one is what remains: erweima ends with local
        // scale (1,1,1) after detaching.
        erweima.transform.localScale = new Vector3(UIadaptation.getOnly(), UIadaptation.getOnly(), 1);
        erweima.transform.localScale = new Vector3(1, 1, 1);
    }
    private void onPresspenColorDown(tk2dButton source)
    {
        //只要按下,颜色板结束摇晃
        if (!isPause)
        {
            // DOKill(true) completes the running tween before killing it, so its OnComplete still
            // runs and the colour chosen by the last step is broadcast before the new drag begins.
            penColorSE.transform.DOKill(true);
            // Resetting the start point stops the first frame of this press from measuring against
            // a stale position left by an earlier drag.
            beforeV2 = Input.mousePosition;
            isPressPenColor = true;
        }        
    }
    /// <summary>
    /// 颜色发送
    /// </summary>
    /// <param name="source"></param>
    private void onPresspenColorUp(tk2dButton source)
    {
        //只能在onCompletePenColor发送，这里发送了以后，此过程的碰撞到的颜色不能被绘制在屏幕上
        isPressPenColor = false;

        isSendPenColor = true;
    }

    private void onPressbgColorDown(tk2dButton source)
    {
        if (!isPause)
        {
            // Same pattern as the pen wheel: finish any running step on bgColorSE, then start
            // tracking from the press point.
            bgColorSE.transform.DOKill(true);
            beforeV2 = Input.mousePosition;
            isPressBgColor = true;
        }        
    }
    /// <summary>
    /// 背景色发送
    /// </summary>
    /// <param name="source"></param>
    private void onPressbgColorUp(tk2dButton source)
    {
        // Ends tracking; no broadcast happens here.
        isPressBgColor = false;
        isSendBgColor = true;
    }


    /// <summary>
    /// d is the signed pixel distance of one frame and t is that frame's duration, so v is pixels
    /// per second. Speed bands: |v| under 200 does nothing; 200–650 is 1 step; 650–850 is 2;
    /// 850–1000 is 3; 1000 and above is 4. Each step is 12°, and 30 colours × 12° make a full turn.
    /// Positive d turns the wheel by subtracting degrees and lowers the index; negative d does the
    /// opposite.
    /// </summary>
    private void penColorRotation(float d, float t)
    {
        //颜色板
        if (DOTween.IsTweening(penColorSE.transform))
        {
            return;
        }
        float deg;
        // If t were 0, v would be ±infinity and would fall into the four-step branch for its sign.
        float v = d / t;
        if (d > 0)
        {
            if (v < 200)
            {
                return;
            }
            else if ((v >= 200) && (v < 650))
            {
                deg = 12f;
                penColorNum--;
                // Wrap into 1..30. Example: index 2 moved back 4 gives -2, and -2 + 30 = 28. Index
                // 29 moved forward 4 gives 33, and 33 - 30 = 3. Steps are at most 4, so one
                // correction is enough.
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }

                // FastBeyond360 rotates by exactly deg in the given direction. The index was
                // changed before the tween, so onCompletePenColor broadcasts the new colour.
                penColorSE.transform.DORotate(new Vector3(0, 0, penColorSE.transform.localEulerAngles.z-deg), 0.3f, RotateMode.FastBeyond360).OnComplete(delegate() {
                    AudioManagerScript.getInstance().playRotation();
                    onCompletePenColor();
                });
            }
            else if ((v >= 650) && (v < 850))
            {
                deg = 24f;
                penColorNum = penColorNum - 2;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                penColorSE.transform.DORotate(new Vector3(0, 0, penColorSE.transform.localEulerAngles.z-deg), 0.3f, RotateMode.FastBeyond360).OnComplete(delegate() {
                    onCompletePenColor();
                });
                // A Z tween to 0, looped n times, whose step callback plays one click per loop.
                // 0.15×2, 0.1×3 and 0.075×4 all total 0.3 s, matching the rotation. It is a second
                // tween on the same transform, so IsTweening stays true for it as well.
                penColorSE.transform.DOLocalMoveZ(0f, 0.15f).SetLoops(2).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });
            }
            else if ((v >= 850) && (v < 1000))
            {
                deg = 36f;
                penColorNum = penColorNum - 3;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                penColorSE.transform.DORotate(new Vector3(0, 0, penColorSE.transform.localEulerAngles.z-deg), 0.3f, RotateMode.FastBeyond360).OnComplete(delegate() {
                    onCompletePenColor();
                });
                penColorSE.transform.DOLocalMoveZ(0f, 0.1f).SetLoops(3).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();                   
                });
            }
            else
            {
                deg = 48f;
                penColorNum = penColorNum - 4;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                penColorSE.transform.DORotate(new Vector3(0, 0, penColorSE.transform.localEulerAngles.z-deg), 0.3f, RotateMode.FastBeyond360).OnComplete(delegate() {
                    onCompletePenColor();
                });
                penColorSE.transform.DOLocalMoveZ(0f, 0.075f).SetLoops(4).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });

            }
        }
        else
        {
            // Mirror of the positive branch: the same speed bands with negative signs, adding
            // degrees and raising the index.
            if (v > -200)
            {
                return;
            }
            else if ((v <= -200) && (v > -650))
            {
                deg = 12f;
                penColorNum++;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                // A single-step rotation plays its one click on completion instead of using a
                // looping Z tween.
                penColorSE.transform.DORotate(new Vector3(0,0, penColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.FastBeyond360).OnComplete(delegate() {
                    AudioManagerScript.getInstance().playRotation();
                    onCompletePenColor();
                });

            }
            else if ((v <= -650) && (v > -850))
            {
                deg = 24f;

                penColorNum = penColorNum + 2;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                penColorSE.transform.DORotate(new Vector3(0, 0, penColorSE.transform.localEulerAngles.z+deg), 0.3f, RotateMode.FastBeyond360).OnComplete(delegate() {
                    onCompletePenColor();
                });
                penColorSE.transform.DOLocalMoveZ(0f, 0.15f).SetLoops(2).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });

            }
            else if ((v <= -850) && (v > -1000))
            {
                deg = 36f;

                penColorNum = penColorNum + 3;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                penColorSE.transform.DORotate(new Vector3(0, 0,penColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.FastBeyond360).OnComplete(delegate() {
                    onCompletePenColor();
                });
                penColorSE.transform.DOLocalMoveZ(0f, 0.1f).SetLoops(3).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();                  
                });

            }
            else
            {
                deg = 48f;
                penColorNum = penColorNum + 4;
                if (penColorNum <= 0)
                {
                    penColorNum = 30 + penColorNum;
                }
                if (penColorNum >= 31)
                {
                    penColorNum = penColorNum - 30;
                }
                penColorSE.transform.DORotate(new Vector3(0, 0,penColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.FastBeyond360).OnComplete(delegate() {
                    onCompletePenColor();
                });
                penColorSE.transform.DOLocalMoveZ(0f, 0.075f).SetLoops(4).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });
            }
        }
    }
    /// <summary>
    /// Same scheme as penColorRotation, but with 8 colours at 45° per step (8 × 45 = 360). The top
    /// two speed bands both move 3 steps, so any speed of 850 or more behaves the same.
    /// </summary>
    private void bgColorRotation(float d, float t)
    {
        if (DOTween.IsTweening(bgColorSE.transform))
        {
            return;
        }
        float deg;
        // Example: a 10-pixel move in a 0.02 s frame gives v = 500, which moves one step of 45°.
        float v = d / t;
        if (d > 0)
        {
            if (v < 200)
            {
                return;
            }
            else if ((v >= 200) && (v < 650))
            {
                deg = 45;
                bgColorNum--;
                // Wrap into 1..8. Example: index 1 moved back 3 gives -2, and -2 + 8 = 6. Index 7
                // moved forward 3 gives 10, and 10 - 8 = 2.
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                // RotateMode.Fast takes the shortest path to the target. Steps here never exceed
                // 135°, below 180°, so the shortest path matches the intended direction.
                bgColorSE.transform.DORotate(new Vector3(0,0, bgColorSE.transform.localEulerAngles.z-deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    AudioManagerScript.getInstance().playRotation();
                    onCompleteBgColor();
                });
            }
            else if ((v >= 650) && (v < 850))
            {
                deg = 45f * 2;

                bgColorNum = bgColorNum - 2;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                bgColorSE.transform.DORotate(new Vector3(0,0, bgColorSE.transform.localEulerAngles.z-deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    onCompleteBgColor();
                });
                bgColorSE.transform.DOLocalMoveZ(0f, 0.15f).SetLoops(2).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });
            }
            else if ((v >= 850) && (v < 1000))
            {
                deg = 45f * 3;

                bgColorNum = bgColorNum - 3;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                bgColorSE.transform.DORotate(new Vector3(0, 0, bgColorSE.transform.localEulerAngles.z-deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    onCompleteBgColor();
                });
                bgColorSE.transform.DOLocalMoveZ(0f, 0.1f).SetLoops(3).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });
            }
            else
            {
                // Same as the 850–1000 band: three 45° steps, with clicks timed by three 0.1 s
                // loops.
                deg = 45f * 3;

                bgColorNum = bgColorNum - 3;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                bgColorSE.transform.DORotate(new Vector3(0, 0, bgColorSE.transform.localEulerAngles.z-deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    onCompleteBgColor();
                });
                bgColorSE.transform.DOLocalMoveZ(0f, 0.1f).SetLoops(3).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });
            }

        }
        else if (d < 0)
        {
            if (v > -200)
            {
                return;
            }
            else if ((v <= -200) && (v > -650))
            {
                deg = 45f;

                bgColorNum = bgColorNum + 1;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                // Mirror of the positive branch: the index goes up and the angle is added.
                bgColorSE.transform.DORotate(new Vector3(0,0, bgColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    AudioManagerScript.getInstance().playRotation();
                    onCompleteBgColor();
                });

            }
            else if ((v <= -650) && (v > -850))
            {
                deg = 45f * 2;

                bgColorNum = bgColorNum + 2;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                bgColorSE.transform.DORotate(new Vector3(0, 0, bgColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    onCompleteBgColor();
                });
                bgColorSE.transform.DOLocalMoveZ(0f, 0.15f).SetLoops(2).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });

            }
            else if ((v <= -850) && (v > -1000))
            {
                deg = 45f * 3;

                bgColorNum = bgColorNum + 3;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                bgColorSE.transform.DORotate(new Vector3(0,0, bgColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    onCompleteBgColor();
                });
                bgColorSE.transform.DOLocalMoveZ(0f, 0.1f).SetLoops(3).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });

            }
            else
            {
                deg = 45f * 3;

                bgColorNum = bgColorNum + 3;
                if (bgColorNum <= 0)
                {
                    bgColorNum = 8 + bgColorNum;
                }
                if (bgColorNum >= 9)
                {
                    bgColorNum = bgColorNum - 8;
                }
                bgColorSE.transform.DORotate(new Vector3(0, 0, bgColorSE.transform.localEulerAngles.z+deg), 0.3f,RotateMode.Fast).OnComplete(delegate() {
                    onCompleteBgColor();
                });
                bgColorSE.transform.DOLocalMoveZ(0f, 0.1f).SetLoops(3).OnStepComplete(delegate () {
                    AudioManagerScript.getInstance().playRotation();
                });
            }
        }
    }

    private void onCompletePenColor()
    {
        // Runs when a rotation tween finishes, or when the next press force-completes it. It
        // always reports the colour of the current penColorNum.
        isSendPenColor=false;
        Messenger.Broadcast<Color>("changePenColor", getPenColor());
    }

    private void onCompleteBgColor()
    {
        // Same as onCompletePenColor, for the background index and the "changeBgColor" message.
        isSendBgColor=false;
        Messenger.Broadcast<Color>("changeBgColor", getBgColor());
    }

    //调节笔擦大小
    private void onEaser()
    {
        // The button sound is gated on the user's EffectSound setting being at least 1.
        if (UserData.getInstance().EffectSound >= 1)
        {
            AudioManagerScript.getInstance().playButton();
        }
        
        //切换easer纹理    
        if (easerState == 0)
        {
            easerAnima.GetComponent<tk2dSpriteAnimator>().Play();
            easer.GetComponent<tk2dButton>().enabled = false;
            easer.transform.DORotate(new Vector3(-90, 0, 0), 0.12f).OnComplete(delegate() {
                easer.GetComponent<tk2dButton>().enabled = true;
                easerState = 1;
                easer.GetComponent<tk2dSprite>().SetSprite("easeT2");
                easer.transform.localEulerAngles = new Vector3(90,0,0);
                easer.transform.DORotate(new Vector3(0,0,0),0.05f);
            });
        }
        else if (easerState == 1)
        {
            // State 1 flips back to sprite "easeT1". The "easer" message is broadcast at once,
            // without waiting for the animation, and Update's outside-click path does not send it.
            easerAnima.GetComponent<tk2dSpriteAnimator>().Play();
            easer.GetComponent<tk2dButton>().enabled = false;
            easer.transform.DORotate(new Vector3(-90, 0, 0), 0.12f).OnComplete(delegate() {
                easer.GetComponent<tk2dButton>().enabled = true;
                easerState = 0;
                easer.GetComponent<tk2dSprite>().SetSprite("easeT1");
                easer.transform.localEulerAngles = new Vector3(90, 0, 0);
                easer.transform.DORotate(new Vector3(0, 0, 0), 0.05f);
            });

            Messenger.Broadcast("easer");
        }
    }

    private void onPause(bool b)
    {
        // Pausing does not end a drag already in progress. It only stops onPresspenColorDown /
        // onPressbgColorDown from starting a new one.
        isPause = b;
        if (isPause)
        {
            easer.GetComponent<tk2dButton>().enabled = false;
        }
        else
        {
            easer.GetComponent<tk2dButton>().enabled = true;
        }
    }

    private void onChangeEye(bool isHide)
    {
        // Besides hiding fenbi1 and fenbi2, this toggles penColor's MeshCollider. onScreenShot
        // later reads that collider's enabled flag to tell whether they were hidden here.
        if (isHide)
        {
            penColor.GetComponent<MeshCollider>().enabled = false;
            fenbi1.SetActive(false);
            fenbi2.SetActive(false);
        }
        else
        {
            penColor.GetComponent<MeshCollider>().enabled = true;
            fenbi1.SetActive(true);
            fenbi2.SetActive(true);
        }
    }

    /// <summary>
    /// Keyed by angle rather than index: angle 12 × (index - 1) gives the same colour as
    /// getPenColor() for that index. Example: 216 / 12 + 1 = 19, the entry at index 19. The match
    /// uses exact float equality on multiples of 12 from 0 to 348, and any other value returns
    /// Color.white.
    /// </summary>
    private Color getPenColor(float deg)
    {
        Color pc = Color.white;
        if (deg.Equals(0f))
        {
            pc = new Color(24f / 255f, 148f / 255f, 142f / 255f);
        }
        else if (deg.Equals(12f))
        {
            pc = new Color(21f / 255f, 147f / 255f, 105f / 255f);
        }
        else if (deg.Equals(24f))
        {
            pc = new Color(4f / 255f, 138f / 255f, 47f / 255f);
        }
        else if (deg.Equals(36f))
        {
            pc = new Color(0f / 255f, 158f / 255f, 39f / 255f);

        }
        else if (deg.Equals(48f))
        {
            pc = new Color(90f / 255f, 179f / 255f, 27f / 255f);
        }
        else if (deg.Equals(60f))
        {
            pc = new Color(165f / 255f, 207f / 255f, 1f / 255f);

        }
        else if (deg.Equals(72f))
        {
            pc = new Color(255f / 255f, 0.7306122f, 0f / 255f);
        }
        else if (deg.Equals(84f))
        {
            pc = new Color(245f / 255f, 178f / 255f, 1f / 255f);
        }
        else if (deg.Equals(96f))
        {
            pc = new Color(234f / 255f, 125f / 255f, 4f / 255f);
        }
        else if (deg.Equals(108f))
        {
            pc = new Color(225f / 255f, 80f / 255f, 1f / 255f);
        }
        else if (deg.Equals(120f))
        {
            pc = new Color(215f / 255f, 17f / 255f, 8f / 255f);
        }
        else if (deg.Equals(132f))
        {
            pc = new Color(218f / 255f, 10f / 255f, 70f / 255f);

        }
        else if (deg.Equals(144f))
        {
            pc = new Color(218f / 255f, 4f / 255f, 90f / 255f);
        }
        else if (deg.Equals(156f))
        {
            pc = new Color(218f / 255f, 0f / 255f, 112f / 255f);
        }
        else if (deg.Equals(168f))
        {
            pc = new Color(162f / 255f, 5f / 255f, 110f / 255f);
        }
        else if (deg.Equals(180f))
        {
            pc = new Color(116f / 255f, 8f / 255f, 107f / 255f);
        }
        else if (deg.Equals(192f))
        {
            pc = new Color(75f / 255f, 3f / 255f, 102f / 255f);
        }
        else if (deg.Equals(204f))
        {
            pc = new Color(218f / 255f, 4f / 255f, 90f / 255f);
        }
        else if (deg.Equals(216f))
        {
            pc = new Color(1f, 1f, 1f);
        }
        else if (deg.Equals(228f))
        {
            pc = new Color(0.8f, 0.8f, 0.8f);
        }
        else if (deg.Equals(240f))
        {
            pc = new Color(0.6f, 0.6f, 0.6f);
        }
        else if (deg.Equals(252f))
        {
            pc = new Color(103f / 255f, 103f / 255f, 103f / 255f);
        }
        else if (deg.Equals(264f))
        {
            pc = new Color(52f / 255f, 52f / 255f, 52f / 255f);
        }
        else if (deg.Equals(276f))
        {
            pc = new Color(0f, 0f, 0f);
        }
        else if (deg.Equals(288f))
        {
            pc = new Color(21f / 255f, 0f, 97f / 255f);
        }
        else if (deg.Equals(300f))
        {
            pc = new Color(0f, 46f / 255f, 126f / 255f);
        }
        else if (deg.Equals(312f))
        {
            pc = new Color(0, 78f / 255f, 153f / 255f);
        }
        else if (deg.Equals(324f))
        {
            pc = new Color(4f / 255f, 108f / 255f, 183f / 255f);
        }
        else if (deg.Equals(336f))
        {
            pc = new Color(1f / 255f, 138f / 255f, 218f / 255f);
        }
        else if (deg.Equals(348f))
        {
            pc = new Color(32f / 255f, 154f / 255f, 182f / 255f);
        }

        return pc;
    }

    /// <summary>
    /// Reads penColorNum, which the rotation code keeps in 1..30. Any value outside that range
    /// falls through to Color.white.
    /// </summary>
    private Color getPenColor()
    {
        Color pc = Color.white;
        if (penColorNum == 1)
        {
            pc = new Color(24f / 255f, 148f / 255f, 142f / 255f);
        }
        else if (penColorNum == 2)
        {
            pc = new Color(21f / 255f, 147f / 255f, 105f / 255f);
        }
        else if (penColorNum == 3)
        {
            pc = new Color(4f / 255f, 138f / 255f, 47f / 255f);
        }
        else if (penColorNum == 4)
        {
            pc = new Color(0f / 255f, 158f / 255f, 39f / 255f);

        }
        else if (penColorNum == 5)
        {
            pc = new Color(90f / 255f, 179f / 255f, 27f / 255f);
        }
        else if (penColorNum == 6)
        {
            pc = new Color(165f / 255f, 207f / 255f, 1f / 255f);

        }
        else if (penColorNum == 7)
        {
            pc = new Color(255f / 255f, 0.7306122f, 0f / 255f);
        }
        else if (penColorNum == 8)
        {
            pc = new Color(245f / 255f, 178f / 255f, 1f / 255f);
        }
        else if (penColorNum == 9)
        {
            pc = new Color(234f / 255f, 125f / 255f, 4f / 255f);
        }
        else if (penColorNum == 10)
        {
            pc = new Color(225f / 255f, 80f / 255f, 1f / 255f);
        }
        else if (penColorNum == 11)
        {
            pc = new Color(215f / 255f, 17f / 255f, 8f / 255f);
        }
        else if (penColorNum == 12)
        {
            pc = new Color(218f / 255f, 10f / 255f, 70f / 255f);

        }
        else if (penColorNum == 13)
        {
            pc = new Color(218f / 255f, 4f / 255f, 90f / 255f);
        }
        else if (penColorNum == 14)
        {
            pc = new Color(218f / 255f, 0f / 255f, 112f / 255f);
        }
        else if (penColorNum == 15)
        {
            pc = new Color(162f / 255f, 5f / 255f, 110f / 255f);
        }
        else if (penColorNum == 16)
        {
            pc = new Color(116f / 255f, 8f / 255f, 107f / 255f);
        }
        else if (penColorNum == 17)
        {
            pc = new Color(75f / 255f, 3f / 255f, 102f / 255f);
        }
        else if (penColorNum == 18)
        {
            pc = new Color(218f / 255f, 4f / 255f, 90f / 255f);
        }
        else if (penColorNum == 19)
        {
            pc = new Color(1f, 1f, 1f);
        }
        else if (penColorNum == 20)
        {
            pc = new Color(0.8f, 0.8f, 0.8f);
        }
        else if (penColorNum == 21)
        {
            pc = new Color(0.6f, 0.6f, 0.6f);
        }
        else if (penColorNum == 22)
        {
            pc = new Color(103f / 255f, 103f / 255f, 103f / 255f);
        }
        else if (penColorNum == 23)
        {
            pc = new Color(52f / 255f, 52f / 255f, 52f / 255f);
        }
        else if (penColorNum == 24)
        {
            pc = new Color(0f, 0f, 0f);
        }
        else if (penColorNum == 25)
        {
            pc = new Color(21f / 255f, 0f, 97f / 255f);
        }
        else if (penColorNum == 26)
        {
            pc = new Color(0f, 46f / 255f, 126f / 255f);
        }
        else if (penColorNum == 27)
        {
            pc = new Color(0, 78f / 255f, 153f / 255f);
        }
        else if (penColorNum == 28)
        {
            pc = new Color(4f / 255f, 108f / 255f, 183f / 255f);
        }
        else if (penColorNum == 29)
        {
            pc = new Color(1f / 255f, 138f / 255f, 218f / 255f);
        }
        else if (penColorNum == 30)
        {
            pc = new Color(32f / 255f, 154f / 255f, 182f / 255f);
        }
        
        return pc;
    }

    /// <summary>
    /// Reads bgColorNum, which the rotation code keeps in 1..8. Any other value returns
    /// Color.white.
    /// </summary>
    private Color getBgColor()
    {
        Color pc = Color.white;
        if (bgColorNum == 1)
        {
            pc = new Color(16f / 255f, 110f / 255f, 83f / 255f);
        }
        else if (bgColorNum == 2)//白
        {
            pc = new Color(255f / 255f, 255f / 255f, 255f / 255f);
        }
        else if (bgColorNum == 3)
        {
            pc = new Color(240f / 255f, 240f / 255f, 240f / 255f);
        }
        else if (bgColorNum == 4)
        {
            pc = new Color(247f / 255f, 239f / 255f, 218f / 255f);
        }
        else if(bgColorNum==5)
        {
            pc = new Color(51f / 255f, 51f / 255f, 51f / 255f);
        }
        else if (bgColorNum == 6)
        {
            pc = new Color(45f / 255f, 35f / 255f, 21f / 255f);
        }
        else if (bgColorNum == 7)
        {
            pc = new Color(18f / 255f, 18f / 255f, 18f / 255f);
        }
        else if (bgColorNum == 8)
        {
            pc = new Color(0f / 255f, 0f / 255f, 0f / 255f);
        }
           
        return pc;
    }



    private void touchIn()
    {
        // Slides the gear panel to local Y -3 over 0.3 s; touchOut moves it back to 0 over the
        // same time.
        panel_uigears.transform.DOLocalMoveY(-3f, 0.3f);
    }

    private void touchOut()
    {
        panel_uigears.transform.DOLocalMoveY(0f, 0.3f);
    }

    private void inCome()
    {
        // Snaps the panel to -3 first, so the 0.5 s slide to 0 always starts from the lowered
        // position, wherever it was before.
        panel_uigears.transform.localPosition = new Vector3(0, -3,0);
        panel_uigears.transform.DOLocalMoveY(0f, 0.5f);
    }

    private void onScreenShot(bool isTake)
    {
        if(isTake)
        {
            // The collider flag records the "eye" state: if onChangeEye already hid fenbi1 and
            // fenbi2, there is nothing to hide or restore here.
            if (penColor.GetComponent<MeshCollider>().enabled)
            {
               
                fenbi1.SetActive(false);
                fenbi2.SetActive(false);
            }
            else
            {
                
            }
            // The panel lowers over 0.5 s when the shot starts and returns over 0.4 s afterwards.
            panel_uigears.transform.DOLocalMoveY(-3f, 0.5f);
        }
        else
        {
            // After the shot, fenbi1 and fenbi2 come back only if the eye state did not hide them,
            // so the screenshot does not undo a hide.
            if (penColor.GetComponent<MeshCollider>().enabled)
            {
                fenbi1.SetActive(true);
                fenbi2.SetActive(true);
            }
            else
            {
               
            }
            panel_uigears.transform.DOLocalMoveY(0f, 0.4f);

        }
        
    }
}
