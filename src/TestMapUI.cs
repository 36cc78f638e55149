/*
 * Regenerates a map a chosen number of times and shows the running success and failure tally.
 * Clicking the button reads the run count and the map id, resets the counters and starts loadMap.
 * Each load reports through startLoadMap, which updates the label and starts the next load until
 * successes plus failures reach the requested count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestMapUI : MonoBehaviour
{
    public GameObject _input; 
    public GameObject _Levelinput;
    public GameObject _label;
    public GameObject _button;

    private int _succNum;
    private int _faNum;
    private int _allNums;

    private int _curNum;
    private int _mapId;

    void Start()
    {
        _label.GetComponent<UILabel>().text = string.Empty;

        UIInput input = _input.GetComponent<UIInput>();
        UIInput levelInput = _Levelinput.GetComponent<UIInput>();

        UIEventListener.Get(_button).onClick = (o) =>
        {
            _curNum = 0;
            _succNum = 0;
            _faNum = 0;

            int num = 0;
            // Both inputs must parse as integers or the click does nothing; the counters are
            // already reset by then.
            bool bSuc = int.TryParse(input.label.text, out num);
            if (!bSuc)
            {
                return;
            }
            
            bool bSuc2 = int.TryParse(levelInput.label.text, out num);
            if (!bSuc2)
            {
                return;
            }
            num = int.Parse(input.label.text);
            _mapId = int.Parse(levelInput.label.text);
            _allNums = num;
            StartCoroutine(this.loadMap());
        };

    }

    void startLoadMap(bool bSuc)
    {
        if (bSuc)
        {
            _succNum++;
        }
        else
        {
            _faNum++;
        }

        _curNum++;

        // The rate is successes over attempts so far: 3 successes in 4 attempts show 75%. _curNum
        // is at least 1 here.
        _label.GetComponent<UILabel>().text = "成功："+ _succNum + " 失败："+ _faNum + " 成功率:"+ (float)_succNum/(float)_curNum*100+ "%";
        if (_succNum + _faNum < _allNums)
        {
            StartCoroutine(loadMap());
        }
    
    }

    IEnumerator loadMap()
    {
        GameObject MapMaker = GameObject.Find("MapMaker");
       
        MapMaker2 mm2 = MapMaker.GetComponent<MapMaker2>();
        AssetLoader load = MapMaker.GetComponent<AssetLoader>();

        // Pending asset callbacks are cleared. An existing MapMaker2 and AssetLoader are replaced
        // by fresh components so nothing from the previous run remains, and the new MapMaker2 is
        // handed to LevelBattle.
        AssetManager.Instance.m_Callback_Dict.Clear();

        if (mm2)
        {
            DestroyImmediate(load);
            DestroyImmediate(mm2);
            //清空各种列表，恢复各项参数
            mm2 = MapMaker.AddComponent<MapMaker2>();
            load = MapMaker.AddComponent<AssetLoader>();
            LevelBattle.getInstance().m_mapMaker2 = mm2;
        }   

        yield return new WaitForEndOfFrame();
        LevelBattle.getInstance().m_mapMaker2.m_GeneraterPointDirctory.Clear();
        LevelBattle.getInstance().m_mapMaker2.m_GeneraterRoomStyleIdList.Clear();
        LevelBattle.getInstance().m_mapMaker2.m_RoomTableIdList.Clear();

        //设置地图关卡随机信息
        LuaFramework.Util.CallMethod("Battle", "InitMapMakeInfo", _mapId);
        // Lua sets the random map info for _mapId before LoadMap runs. LoadMap's result reaches
        // startLoadMap, which chains the next run.
        LevelBattle.getInstance().m_mapMaker2.LoadMap(MapMaker2.LoadMapDelegate2(this.startLoadMap));
    }
}
