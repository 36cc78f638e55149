/*
 * Snaps a vertically dragged map to the pages in PagePosition, and ActorAndEffect follows the
 * map's Y. Update compares the map's Y with the current page. Past Movement.y it springs to the
 * neighbouring page; on mouse release it springs back to the current one. While a spring runs, the
 * UIDragCamera on Target is disabled and Update does nothing. isPlayAni blocks paging in the same
 * way during the guide's downward animation. While the guide slider is shown, Lua can forbid one
 * direction, and SpringPositionFinished tells Lua when a move changed the page.
 */
using UnityEngine;

public class UICenterOnDrag : MonoBehaviour
{
	public Transform Target;
	public Vector3 Movement;
	public float Strength = 6;
	public int curPage = 1;
	public Vector3[] PagePosition;
    private bool isSrpinging = false;

    //是否播放向下的动画
    private bool isPlayAni = false;

    public GameObject ActorAndEffect;

    //是否是新手引导模式
    bool isGuide = true;

    //开始触发新手引导刷怪
    public Vector3 TopPosition;

    bool isGuideMoveOther = false;

    void Awake()
    {
        // Lua answers as text. "False" (guide not finished) sets isPlayAni, which blocks paging
        // until PlayMapDownOver or springOver clears it; any other text leaves paging enabled.
        string str = LuaFramework.Util.CallMethod("GuideManager", "IsFinishGuideMan")[0].ToString();
        bool isFinishMapGudie = str == "False" ? true : false;
        isPlayAni = isFinishMapGudie;
        
    }

    //进入地下城的时候移动到最底部
    public void InitManBottom()
    {
        // Places the map and actor at page 0 without any spring.
        curPage = 0;
        this.transform.localPosition = PagePosition[curPage];
        ActorAndEffect.transform.localPosition = new Vector3(ActorAndEffect.transform.localPosition.x, this.PagePosition[curPage].y, ActorAndEffect.transform.localPosition.z);
    }

    public void InitManTopLayer()
    {
        // The last entry of PagePosition is the top page.
        curPage = this.PagePosition.Length - 1;
        this.transform.localPosition = PagePosition[curPage];
        ActorAndEffect.transform.localPosition = new Vector3(ActorAndEffect.transform.localPosition.x, this.PagePosition[curPage].y, ActorAndEffect.transform.localPosition.z);
    }

    public void InitManCenter()
    {
        // Cancels springs on both objects and re-enables the drag that a spring had disabled. Then
        // it jumps straight to page 1.
        var sp = this.gameObject.GetComponent<SpringPosition>();
        if(sp != null)
        {
            GameObject.Destroy(sp);
            isSrpinging = false;
            Target.GetComponent<UIDragCamera>().enabled = true;
        }

        var sp2 = ActorAndEffect.GetComponent<SpringPosition>();
        if(sp2 != null)
        {
            GameObject.Destroy(sp2);
        }

        curPage = 1;
        this.transform.localPosition = PagePosition[1];

        ActorAndEffect.transform.localPosition = new Vector3(ActorAndEffect.transform.localPosition.x, this.PagePosition[1].y, ActorAndEffect.transform.localPosition.z);
    }

    void springOver()
    {
        // Clears both blocking flags so Update resumes paging.
        this.isSrpinging = false;
        this.isPlayAni = false;
    }


    //最顶层
    public void InitManTop()
    {
        // curPage -1 marks the guide's top position. Both flags are set, so Update never indexes
        // PagePosition with -1 until PlayMapDownOver resets curPage to 0.
        curPage = -1;
        this.transform.localPosition = TopPosition;

        ActorAndEffect.transform.localPosition = new Vector3(ActorAndEffect.transform.localPosition.x, this.TopPosition.y, ActorAndEffect.transform.localPosition.z);
        this.isSrpinging = true;

        this.isPlayAni = true;
    }

    //新手引导模式播放向下的动画
    public void PlayMapDown()
    {

        // Adds new tweens that move the map and actor to page 0 over one second. Only the actor
        // tween's completion notifies Lua, and the flags stay set until PlayMapDownOver runs.
        TweenPosition TW = this.transform.gameObject.AddComponent<TweenPosition>();
        TW.from = this.transform.localPosition;
        TW.to = this.PagePosition[0];
        TW.duration = 1.0f;
        TW.ignoreTimeScale = false;


        TweenPosition actorTW = ActorAndEffect.transform.gameObject.AddComponent<TweenPosition>();
        actorTW.from = ActorAndEffect.transform.localPosition;
        actorTW.to = new Vector3(ActorAndEffect.transform.localPosition.x, this.PagePosition[0].y, ActorAndEffect.transform.localPosition.z);
        actorTW.duration = 1.0f;
        actorTW.ignoreTimeScale = false;


        EventDelegate.Callback onFinishedActor = new EventDelegate.Callback(() =>
        {
            LuaFramework.Util.CallMethod("UI.UIGuide", "ShowManDownOver");
        });

        actorTW.AddOnFinished(onFinishedActor);
    }





    public void PlayMapDownOver()
    {
        this.curPage = 0;
        this.isSrpinging = false;

        this.isPlayAni = false;
    }

    //播放向下的动画
    void PlayManDownMapAni()
    { 
        this.curPage = 0;
        this.SpringToCurrentPage();
    }

	void Update ()
	{
        
		if (isSrpinging || isPlayAni)
        {
            return;
        }
			
		// Example: current page Y 0 and Movement.y 100. A map Y of 130 goes to the next (higher)
		// page and -130 goes to the previous one. At the first or last page it springs back
		// instead, as it does on a mouse release within the threshold.
		if (this.transform.localPosition.y - PagePosition[curPage].y > this.Movement.y)
        {
            if (curPage + 1 < this.PagePosition.Length)
                SpringToPage(curPage + 1);
            else
                SpringToCurrentPage();
        }
			
		else if (transform.localPosition.y - PagePosition[curPage].y < -Movement.y)
        {
            if (curPage - 1 >= 0)
                SpringToPage(curPage - 1);
            else
                SpringToCurrentPage();
        }

		else if (Input.GetMouseButtonUp(0))
			SpringToCurrentPage();
	}
	
	void SpringToCurrentPage()
	{
        if (isPlayAni)
            return;

		isSrpinging = true;

        // Dragging stays off until SpringPositionFinished turns it back on.
        Target.GetComponent<UIDragCamera>().enabled = false;

		SpringPosition.Begin(gameObject, PagePosition[curPage], Strength).onFinished = SpringPositionFinished;
	}
	
	void SpringToPage(int tarPage)
	{
        if (isPlayAni)
            return;

        // While the slider is shown, Lua decides the allowed direction. Forward-down cancels moves
        // to a higher page; otherwise moves to a lower page are cancelled. A cancelled move
        // springs back to the current page.
        bool isSliderShow = bool.Parse (LuaFramework.Util.CallMethod("UIGuide", "IsSliderShow")[0].ToString());

        if (isSliderShow)
        {
            bool isFowardDonw = bool.Parse(LuaFramework.Util.CallMethod("UIGuide", "IsSliderForwardDown")[0].ToString());

            if (tarPage > curPage && isFowardDonw)
            {
                tarPage = this.curPage;
            }
            else if (tarPage < curPage && !isFowardDonw)
            {
                tarPage = this.curPage;
            }
        }

        // Compared before curPage is overwritten, so the flag records whether this call changes
        // the page.
        if (this.curPage != tarPage)
        {
            isGuideMoveOther = true;
        }
        else
        {
            isGuideMoveOther = false;
        }

		curPage = tarPage;

		SpringToCurrentPage();

        // The actor follows in Y only, springing at a third of the map's strength.
        SpringPosition.Begin(ActorAndEffect, new Vector3(ActorAndEffect.transform.localPosition.x, this.PagePosition[curPage].y, ActorAndEffect.transform.localPosition.z), Strength / 3.0f);
	}
	
	void SpringPositionFinished()
	{
		isSrpinging = false;

        Target.GetComponent<UIDragCamera>().enabled = true;

        // Uses the value from the last SpringToPage call; a plain snap-back leaves that value
        // unchanged.
        if (isGuideMoveOther)
        {
            LuaFramework.Util.CallMethod("UIGuide", "SliderMoveOver");
        }
    }

    public bool isBottom()
    {
        // True at page 0 and at the guide's top marker (-1).
        return (curPage <= 0);
    }

}
