/*
 * Queues damage-number labels while they are hidden, and Update reveals them one at a time, so a
 * burst of hits shows as a stream. The gap between reveals shrinks as the queue grows: more than 8
 * waiting gives 0.02 s, 6 to 8 gives 0.05 s, and fewer gives 0.1 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLabelManager
{
    private List<BattleLabelObj> labelList;     //伤害数字队列
    private float time;
    private float interval = 0.1f;

    public BattleLabelManager()
    {
        labelList = new List<BattleLabelObj>();
    }

    public void Update(float delta)
    {
        time += delta;
        SetInterval();

        // The timer is reset only after a reveal, so while the queue is empty time keeps growing
        // and the next added label appears on the very next Update.
        if (time > interval)
        {
            if (0 >= labelList.Count)
            {
                return;
            }

            // The label is placed at its stored position, its tween is reset and its self-destroy
            // timer is enabled before it is shown, so it removes itself after it leaves the queue.
            BattleLabelObj bo = labelList[0];
            bo.go.transform.position = bo.pos;
            bo.go.GetComponent<ResetTweenPos>().resetPos();
            bo.go.GetComponent<DestroySelfDelayTime>().enabled = true;

            bo.go.SetActive(true);
            RemoveLabel(bo);

            time = 0;
        }
    }

    private void SetInterval()
    {
        if (8 < labelList.Count)
            interval = 0.02f;
        else if (5 < labelList.Count)
            interval = 0.05f;
        else
            interval = 0.1f;
    }

    public void AddLabel(Vector3 pos,GameObject go)
    {
        go.SetActive(false);

        BattleLabelObj bo = new BattleLabelObj(pos, go);

        labelList.Add(bo);
    }

    public void ClearAllLabel()
    {
        labelList.Clear();
    }

    public void RemoveLabel(BattleLabelObj bo)
    {
        labelList.Remove(bo);
    }
}

public class BattleLabelObj
{
    public Vector3 pos;
    public GameObject go;
    public BattleLabelObj(Vector3 pos,GameObject go)
    {
        this.pos = pos;
        this.go = go;
    }
}
