/*
 * Plays a UISprite's atlas sprites as frames at framerate frames per second. Frames are picked
 * either by atlas list order or by numeric names when bNumName is set. At the end, bLoop restarts
 * at once; otherwise the last frame holds for intervalTime seconds and then playback restarts.
 */
using UnityEngine;

public class NGUISpriteAnimation : MonoBehaviour
{
    /// <summary>
    /// Animation framerate.
    /// </summary>
    public int framerate = 25;

    public float intervalTime = 2.0f;

    private UISprite sp;

    private int count;
    /// <summary>
    /// 帧数是否可以0为开始
    /// </summary>
    public bool bNumName = false;

    /// <summary>
    ///是否循环执行
    /// </summary>
    public bool bLoop = false;

    private float timer = 0f;

    private int curFrame = 0;

    private bool isInterval = false;

    void OnEnable()
    {
        restart();
    }

    void restart()
    {
        sp = GetComponent<UISprite>();
        if (sp == null || sp.atlas == null)
            return;
        // Every sprite in the atlas counts as a frame.
        count = sp.atlas.spriteList.Count;
        curFrame = 0;
        if (bNumName)
        {
            sp.spriteName = "1";
        }
        else
        {
            sp.spriteName = sp.atlas.spriteList[curFrame].name;
        }
        timer = 0f;
        isInterval = false;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (isInterval)
        {
            if (timer >= intervalTime)
            {
                restart();
            }
        }
        else if (timer >= (1.0f / (float)framerate))
        {
            // At framerate 25 a frame advances every 0.04 s. The timer is reset rather than
            // reduced, so leftover time is dropped.
            curFrame += 1;

            if (curFrame < count)
            {
                if (bNumName)
                {
                    sp.spriteName = curFrame.ToString();
                }
                else
                {
                    sp.spriteName = sp.atlas.spriteList[curFrame].name;
                }
            }
            else if (bLoop)
            {
                restart();
            }
            else
            {
                // The isInterval branch above restarts playback once intervalTime has passed.
                isInterval = true;
            }
            timer = 0f;
        }
    }
}
