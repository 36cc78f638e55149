/*
 * Represents a dropped item cube that falls from a spawn point to a landing point and can later
 * fly back to the player. initData reads the item row from the Lua item table, picks a cube prefab
 * by quality and loads it asynchronously. Update lerps the cube through the drop, and after
 * _ResetToPlayer it lerps toward the player, hands the item back through Lua and destroys itself.
 * The flags _bDrop, bReset and _bGet decide which motion Update runs. _time is shared by both
 * motions; _ResetToPlayer and OnPickUp zero it before a new one.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;

public class DieDropItem : MonoBehaviour
{
    /// <summary>
    /// Landing point, lifted by _cubeHeight like the start point so both ends of the drop share the
    /// same vertical offset.
    /// </summary>
    Vector3 _dropPos;
    public float _aniDropTime = 0.62f;
    public float _cubeHeight = 0.5f;
    bool _bGet;
    bool _animEnd;
    Transform _target;
    public bool _bDrop = true;
    public int _itemId;
    string _itemUid;
    int _num;
    LevelBattle _battleModel;
    bool _animPickEnd = true;
    Transform _box;
    Transform _shadow;
    /// <summary>
    /// Length of the cube's jump curve animation, read once the prefab has loaded; it stays zero
    /// until then.
    /// </summary>
    float _aniTime;
    float _height = 0.5f;
    float _time;
    Vector3 _startPos;
    bool bReset = false;
    public bool _bPacking = false;

    void Start()
    {
        _bGet = false;
        _battleModel = LevelBattle.getInstance();
    }

    public void initData(string uid, int itemId, int num, Vector3 pos, Vector3 dropPos)
    {
        _itemUid = uid;
        _itemId = itemId;
        _num = num;
        UISprite image = transform.Find("Sprite").GetComponent<UISprite>();
        // The Lua call returns an array whose first element is the item row; if no row comes back,
        // the cube gets no model and no positions.
        LuaTable item = Util.CallMethod("TableData", "getItemDataById", this, itemId)[0] as LuaTable;
        if (item != null)
        {
            int quality = int.Parse(item.GetStringField("quality"));
            string iconName = item.GetStringField("icon");
            // Quality values outside 1 to 5 keep this default path.
            string prefab = "Arts/FX/Prefab/map/Cube01";
            if (quality == 1)
            {
                prefab = "Arts/FX/Prefab/map/cube01";
            }
            else if (quality == 2)
            {
                prefab = "Arts/FX/Prefab/map/cube02";
            }
            else if (quality == 3)
            {
                prefab = "Arts/FX/Prefab/map/cube03";
            }
            else if (quality == 4)
            {
                prefab = "Arts/FX/Prefab/map/cube04";
            }
            else if (quality == 5)
            {
                prefab = "Arts/FX/Prefab/map/cube05";
            }
            image.spriteName = iconName;
            // With the default _cubeHeight of 0.5, a pos.y of 0 gives a start height of 0.5.
            transform.position = new Vector3(pos.x, pos.y + _cubeHeight, pos.z);
            _startPos = transform.position;
            _dropPos = new Vector3(dropPos.x, dropPos.y + _cubeHeight, dropPos.z);
            int type1 = int.Parse(item.GetStringField("type1"));
            AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
            // _box, _shadow and _aniTime are set only in this callback, and ResetToPlayer and
            // OnPickUp dereference _box, so they need it to have run first.
            loader.LoadAssetSubAsync(prefab, delegate(string assetName, Object obj)
            {
                GameObject go = Instantiate(obj) as GameObject;
                go.transform.SetParent(transform);
                go.transform.localPosition = Vector3.zero;
                _box = go.transform.FindChild("jump");
                _shadow = go.transform.FindChild("shadow");
                image.transform.SetParent(_box);
                if (_shadow != null)
                {
                    Transform gx = _shadow.FindChild("guangshu");
                    if (gx != null)
                        gx.gameObject.SetActive(type1 == 3);
                }
                _aniTime = _box.GetComponent<NcCurveAnimation>().m_fDurationTime;
                // After the jump animation has run its length, resetAnim ends the drop phase by
                // clearing _bDrop.
                Invoke("resetAnim",_aniTime);
            });
        }
    }

    void resetAnim()
    {
        _animEnd = true;
        _bDrop = false;
    }

    void resetAnimPick()
    {
        _animPickEnd = true;
    }

    void Update()
    {
        // While _bGet is set, Update runs no motion at all.
        if (_bGet)
        {
            return;
        }
        if (_bDrop)
        {
            _time += Time.deltaTime;
            // Clamping holds the cube on _dropPos once _time passes _aniDropTime; with 0.62 s,
            // 0.31 s elapsed puts it halfway.
            float t = Mathf.Clamp(_time / _aniDropTime, 0f, 1f);
            transform.position = Vector3.Lerp(_startPos, _dropPos, t);
        }else if (bReset)
        {
            _time += Time.deltaTime;
            if(_time < _aniDropTime)
            {
                // The target is re-read every frame so the cube follows a moving player, aimed
                // _height above its pivot.
                transform.position = Vector3.Lerp(_startPos, new Vector3(_target.position.x, _target.position.y + _height, _target.position.z), _time / _aniDropTime);
            }else
            {
                bReset = false;
                // Once the flight ends, the item is reported back to the UI and Battle Lua
                // modules, then the object is removed at once.
                Util.CallMethod("UI.UIBattle", "ReShowAutoPackItem", _itemId);
                Util.CallMethod("Battle", "ResetEquipItem", _itemUid);
                DestroyImmediate(gameObject);
            }
        }
    }
    
    public void ResetToPlayer()
    {
        // The return flight starts 0.4 s after this call.
        Invoke("_ResetToPlayer", 0.4f);
    }

    void _ResetToPlayer()
    {
        // Without a battle model there is no player to fly to, so the request is dropped.
        if(_battleModel == null)
        {
            return;
        }
        _bDrop = false;
        _target = _battleModel.m_playerController.transform;
        _time = 0;
        bReset = true;
        // Clearing _bGet lets Update reach the bReset branch.
        _bGet = false;
        _box.GetComponent<NcCurveAnimation>().ResetAnimation();
        _box.FindChild("box").GetComponent<NcCurveAnimation>().ResetAnimation();
        _shadow.gameObject.SetActive(false);
        // The flight starts from wherever the cube is now, not from its spawn point.
        _startPos = transform.position;
    }

    //拾取
    public void OnPickUp(Transform target)
    {
        _bGet = true;
        _target = target;
        // Only a call made while _animPickEnd is true restarts the animations; any other call just
        // updates _target.
        if (_animPickEnd)
        {
            _animPickEnd = false;
            Invoke("resetAnim",_aniTime);
            _box.GetComponent<NcCurveAnimation>().ResetAnimation();
            _box.FindChild("box").GetComponent<NcCurveAnimation>().ResetAnimation();
            _shadow.gameObject.SetActive(false);
            _time = 0;
            _startPos = transform.position;
            _bPacking = true;
        }
    }
}
