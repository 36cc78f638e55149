/*
 * Drives an on-screen movement joystick and an attack marker for battle input. A press places the
 * base under the touch. While dragging, the stick moves every interval seconds, clamped to
 * MovementRange, and an animation is scrubbed by the push amount. The direction is turned by the
 * camera's yaw and sent to PVXInput or PlayerInput, depending on battle mode. A strong, fast push
 * triggers a jump at drag end.
 */
using UnityEngine;
using LuaFramework;

public class UISimpleJoystick : MonoBehaviour
{
    /// <summary>
    /// Start sets this to the latest started instance, and IsDragging returns false when there is
    /// none.
    /// </summary>
    public static UISimpleJoystick Instance;

    public Transform JoystickBase;
    public Transform Stick;
    public Transform JoyStickRot;
    public Animator AniStick;
    public GameObject StickAttack;
    public GameObject objImpedimentSec;

    public float interval=0.1f;
    public float targetDis = 1;
    public float MovementRange = 50;
    public float SkipTime = 0.3f;
    public float force3DTouch = 4.0f;
    public bool canJump = true;
    public bool hasGuide;

    private bool isPressInJoystickBase = false;
    private bool isDragging = false;
    private float timer;
    /// <summary>
    /// timerSkip accumulates drag time since the last Hide, and tSkipMax holds the largest push
    /// ratio seen within SkipTime. OnDragEnd uses both to decide whether to jump.
    /// </summary>
    private float timerSkip;
    private float tSkipMax;
    private bool isSecStick;
    /// <summary>
    /// Hide(true) sets this and a press clears it, and while it is set drag moves are ignored so
    /// the stick can return.
    /// </summary>
    private bool isBack = false;
    private GameObject tempObj;

    public static bool IsDragging()
    {
        if (Instance && Instance.isDragging)
        {
            return true;
        }
        return false;
    }

    void Start ()
    {
        Instance = this;
        AniStick.GetComponent<AnimationEventLisiener>().CallBack=onAnimationEvent;
    }
	
    void OnEnable()
    {
        // Starts in the returned state, so no drag moves happen until a press clears isBack.
        Hide(true);
    }
    void OnDisable()
    {

    }

    /// <summary>
    /// Runs on each drag event: it adds frame time to the skip timer, moves immediately, and
    /// restarts the Update timer so Update waits a full interval before moving again.
    /// </summary>
    public virtual void OnDrag()
    {
        timerSkip += Time.deltaTime;
        DoDragMove();
        timer = 0;
    }


    void Update()
    {
        if (!isDragging)
        {
            return;
        }
        // Keeps moving at a fixed cadence even while the finger holds still and no drag events
        // arrive.
        timer += Time.deltaTime;

        if (timer < interval)
        {
            return;
        }
        timer = 0;
        DoDragMove(); 
    }

    private void DoDragMove()
    {
        if (isBack)
        {
            return;
        }
        Hide(false);
        // The touch point from NGUI's last raycast, in the base's local space, so the base is the
        // origin.
        Vector3 pos = JoystickBase.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);

        Vector3 inputDir = Vector3.Normalize(pos);
        float valueX = 0.0f;
        float LocalPositionDis = Vector3.Distance(pos, Vector3.zero);
        float dis = Vector3.Distance(inputDir * MovementRange, Vector3.zero);
        // Inside the range the stick follows the touch; outside it clamps to the rim. With
        // MovementRange 50, a touch at (15,20) gives valueX 0.5, and (30,40) lies at 50, so valueX
        // is 1.
        if (LocalPositionDis < dis)
        {
            valueX = LocalPositionDis / dis;
            Stick.localPosition = pos;
        }
        else
        {
            valueX = 1;
            Stick.localPosition = inputDir * MovementRange;
        }
        float angle = (Mathf.Atan2(Stick.localPosition.y, Stick.localPosition.x))*57.29578f;

        JoyStickRot.localEulerAngles = new Vector3(0,0,angle);
        // Speed 0 freezes the animator, so the clip shows the frame at normalized time valueX and
        // the pose tracks push strength.
        AniStick.speed = 0;
        AniStick.Play("Yg_b_01", 0, valueX);
        

        // Marks a drag in progress, and OnPress then keeps the base where it is and moves only the
        // attack marker.
        objImpedimentSec.SetActive(true);

        

        // StickAttack is hidden during a drag unless the last press came from OnPressAttack.
        if (!isSecStick && StickAttack.activeSelf)
        {
            StickAttack.SetActive(false);
        }
        

        Vector3 direction = new Vector3(inputDir.x*targetDis, 0, inputDir.y*targetDis);
        if (canJump)
        {
            // Records the peak push only during the first SkipTime seconds of accumulated drag
            // time.
            if (timerSkip < SkipTime)
            {
                if (valueX > tSkipMax)
                {
                    tSkipMax = valueX;
                }
            }
        }
        DoMoveTurnTo(direction); 

    }


    public void DoMoveTurnTo(Vector3 inputDir)
    {
        if (tempObj == null)
        {
            tempObj = GameObject.Find("InputManagerOf");
        }

        // Each branch yaws the helper to the camera, so pushing up means camera-forward. The Lua
        // PVX path passes the rotated direction itself. The other two paths pass a world target
        // one step from the actor: an actor at (5,0,5) with rotated direction (0,0,1) gives
        // (5,0,6).
        if (LevelBattle.getInstance().PVX_BATTLE)
        {           
            if (LevelBattle.getInstance().PVX_BATTLE_LUA)
            {
                if (Camera.main && tempObj)
                {
                    tempObj.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                    inputDir = tempObj.transform.TransformDirection(inputDir);
                    PVXInput.getInstance().DoMove(inputDir, false);
                }                
            }
            else
            {
                PVXActor pvxActor = LevelBattle.getInstance().m_pvxMasterActor;
                if (pvxActor)
                {
                    Vector3 pos = pvxActor.transform.position;

                    if (Camera.main && tempObj)
                    {
                        tempObj.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                        inputDir = tempObj.transform.TransformDirection(inputDir);
                        PVXInput.getInstance().DoMove(new Vector3(pos.x + inputDir.x, pos.y, pos.z + inputDir.z), false);
                    }
                }
            }
        }
        else
        {
            PlayerController playerController = LevelBattle.getInstance().m_playerController;
            if (playerController)
            {
                Vector3 pos = playerController.transform.position;

                if (Camera.main && tempObj)
                {
                    tempObj.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
                    inputDir = tempObj.transform.TransformDirection(inputDir);
                    if (PlayerInput._instance.GetEnableState())
                    {
                        PlayerInput._instance.DoMove(new Vector3(pos.x + inputDir.x, pos.y, pos.z + inputDir.z), false);
                    }
                }
            }
        }
    }

    public bool OnJump()
    {
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            return false;
        }

        if (PlayerInput._instance.GetEnableState())
        {
            // Jumps only if the jump skill is ready, then releases the joystick as if the finger
            // had lifted.
            if (PlayerInput._instance.m_playerController.m_skill[(int) SkillCD.CommandType.Jump].canUseSkill())
            {
                PlayerInput._instance.m_playerController.transSelfAction(ActionType.Attack,(int)SkillCD.CommandType.Jump);
                OnRelease();
                return true;
            }
            
        }

        return false;
    }


    public void OnDragEnd()
    {
        isDragging = false;
        // Jumps if the push passed 80 percent of the range within SkipTime and the total drag time
        // is still under SkipTime.
        if (tSkipMax>0.8f && timerSkip<SkipTime)
        {
            OnJump();
        }
    }

    public void OnDragStart()
    {
        if (!LevelBattle.getInstance().PVX_BATTLE && PlayerInput._instance!=null)
        {
            PlayerInput._instance.ClearAtkOrderList();
        }
        isDragging = true;
        // Setting timer to interval makes the next Update move at once.
        timer = interval;
        
    }

    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            isBack = false;

            Vector3 pos = this.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
            // With no drag in progress the base jumps under the finger, and otherwise only the
            // attack marker moves.
            if (!objImpedimentSec.activeSelf)
            {
                JoystickBase.localPosition = pos;
                StickAttack.transform.localPosition = pos;
                Hide(false);
            }
            else
            {
                StickAttack.transform.localPosition = pos;
            }
            if (LevelBattle.getInstance().PVX_BATTLE)
            {
                PVXInput.getInstance().DoLateUpdate(true);
            }
            else
            {
                PlayerInput._instance.DoLateUpdate(true);
            }

            if (hasGuide)
            {
                hasGuide = false;
                Util.CallMethod("UI.UIGuide","RecordAndCheckNext");                
            }
        }
    }

    public void OnPressMask()
    {
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            PVXInput._instance.DoLateUpdate(true);
        }
        else
        {
            PlayerInput._instance.DoLateUpdate(true);
        }
    }

    public void OnPressAttack()
    {
        isSecStick = true;
        Vector3 pos = this.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
        StickAttack.transform.localPosition = pos; 

        bool isSkipAttack = false;
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
           isSkipAttack = PVXInput._instance.DoLateUpdate(true);
        }
        else
        {
            isSkipAttack = PlayerInput._instance.DoLateUpdate(true);
        }
        if (!isSkipAttack)
        {
            // Doors
            doAttackNear();

            // Deactivating and then reactivating StickAttack shows it afresh even if it was
            // already active.
            StickAttack.SetActive(false);
            StickAttack.SetActive(true);
        }
    }


    /// <summary>
    /// Ends movement on the input handler that matches the battle mode, then starts the return
    /// animation.
    /// </summary>
    public void OnRelease()
    {
        if (!LevelBattle.getInstance().PVX_BATTLE)
        {
            PlayerInput._instance.onDragEnd();
        }
        else
        {
            PVXInput.getInstance().onDragEnd();
        }

        Hide(true);
    }

    private void doAttackNear()
    {
        // lua存在远程话题，暂让lua实现
        object[] ret = Util.CallMethod("UI.UIBattle", "TryOpenNormalDoorByJoyStick");
        // The first Lua return value is parsed as a bool, and true means Lua handled the input, so
        // no near attack is made.
        if (bool.Parse(ret[0].ToString()))
            return;

        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            PVXInput._instance.DoAttackNearlyTarget();
        }
        else
        {
            PlayerInput._instance.DoAttackNearlyTarget();
        }
    }

    public void OnClick()
    {
        isSecStick = false;
        bool isSkipAttack = false;
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            isSkipAttack = PVXInput._instance.DoLateUpdate(true);
        }
        else
        {
            isSkipAttack = PlayerInput._instance.DoLateUpdate(true);
        }
        Hide(true);
        // A tap hides the stick animator outright instead of waiting for the return animation.
        AniStick.gameObject.SetActive(false);
        if (!isSkipAttack)
        {
            // Doors
            doAttackNear();

            StickAttack.SetActive(false);
            StickAttack.SetActive(true);
        }


    }

    void Hide(bool isHidden)
    {
        if (isHidden)
        {
            // Resetting the skip state here means each new drag starts jump detection from zero.
            isBack = true;
            timerSkip = 0;
            tSkipMax = 0;
            // Speed 1 lets the back transition play, and its over event later deactivates the
            // base.
            AniStick.SetTrigger("back");
            AniStick.speed = 1;
            objImpedimentSec.SetActive(false);
        }
        else
        {
            AniStick.gameObject.SetActive(true);
            AniStick.speed = 0;
            objImpedimentSec.SetActive(false);
            AniStick.Play("Yg_b_01", 0, 0); 

            // isHidden is false in this branch, so this always activates the base.
            JoystickBase.gameObject.SetActive(!isHidden);

        }

    }

    void onAnimationEvent(string s)
    {
        if (s == "over")
        {
            onAnimationOver();
        }
    }

    public void onAnimationOver()
    {
        JoystickBase.gameObject.SetActive(false);

    }

    public void onAnimationAttackOver()
    {
        StickAttack.SetActive(false);
    }

}
