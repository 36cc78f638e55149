/*
 * Represents a dropped item cube that falls to a landing point and, once picked up, flies to the
 * picker and is added through LevelBattle.PickUpItem. initData reads the Lua item row, picks a
 * cube prefab by quality and loads it asynchronously; the load callback schedules resetAnim to end
 * the drop. OnPickUp restarts the cube animations and zeroes _time, and Update then lerps the cube
 * toward the target until _aniDropTime has passed. While the full-pack state is set, all motion
 * stops and a throttled error message is shown instead.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;

public class DropItem : MonoBehaviour
{
    Vector3 _dropPos;
    public float _aniDropTime = 0.62f;
    public float _cubeHeight = 0.5f;
    bool _bGet;
    bool _animEnd;
    Transform _target;
    public bool _bDrop = true;
    /// <summary>
    /// Together with _bGet, this flag freezes the cube; OnPickUp clears it.
    /// </summary>
    bool _bFullPack;
    /// <summary>
    /// Limits the full-pack message to once every 5 seconds; resetShowFull clears it.
    /// </summary>
    bool _bShowFull;
    public int _itemId;
    string _itemUid;
    int _num;
    LevelBattle _battleModel;
    /// <summary>
    /// True while no pickup sequence is running; OnPickUp clears it.
    /// </summary>
    bool _animPickEnd = true;
    Transform _box;
    Transform _shadow;
    float _aniTime;
    float _height = 0.5f;
    float _time;
    Vector3 _startPos;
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
        // The first returned value is the item row; a missing row leaves the cube unplaced and
        // without a model.
        LuaTable item = Util.CallMethod("TableData", "getItemDataById", this, itemId)[0] as LuaTable;
        if(item != null)
        {
            int quality = int.Parse(item.GetStringField("quality"));
            string iconName = item.GetStringField("icon");
            // Quality values outside 1 to 5 keep this default path.
            string prefab = "Arts/FX/Prefab/map/Cube01";
            if(quality == 1)
            {
                prefab = "Arts/FX/Prefab/map/cube01";
            }else if(quality == 2)
            {
                prefab = "Arts/FX/Prefab/map/cube02";
            }else if(quality == 3)
            {
                prefab = "Arts/FX/Prefab/map/cube03";
            }else if(quality == 4)
            { 
                prefab = "Arts/FX/Prefab/map/cube04";
            }else if(quality == 5)
            {
                prefab = "Arts/FX/Prefab/map/cube05";
            }
            image.spriteName = iconName;
            transform.position = new Vector3(pos.x, pos.y + _cubeHeight, pos.z);
            _startPos = transform.position;
            _dropPos = new Vector3(dropPos.x, dropPos.y + _cubeHeight, dropPos.z);
            int type1 = int.Parse(item.GetStringField("type1"));
            AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
            // _box, _shadow and _aniTime are set only once this callback runs.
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
                        if(gx != null)
                            gx.gameObject.SetActive(type1 == 3);
                    }
                    _aniTime = _box.GetComponent<NcCurveAnimation>().m_fDurationTime;
                    // After one run of the jump curve, resetAnim clears _bDrop to end the drop and
                    // sets _animEnd.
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
        if (_bFullPack && _bGet)
        {
            if (!_bShowFull)
            {
                _bShowFull = true;
                // The message id goes to Lua unchanged; the next message waits for resetShowFull,
                // 5 seconds later.
                Util.CallMethod("Battle", "showErrorMsg", 6);
                Invoke("resetShowFull", 5f);
            }
            return;
        }
        if (_bDrop)//坠落的移动过程
        {
            _time += Time.deltaTime;
            float t = Mathf.Clamp(_time / _aniDropTime, 0f, 1f);
            // Clamping parks the cube on _dropPos; with 0.62 s, 0.31 s elapsed puts it midway.
            transform.position = Vector3.Lerp(_startPos, _dropPos, t);
        }
        else if (_bGet && _animEnd && !_bFullPack)
        {

            // The flight starts only after a pickup and after resetAnim has set _animEnd, so it
            // waits for the jump animation that OnPickUp restarted.
            if (!_animPickEnd)
            {
                _time += Time.deltaTime;
                if(_time < _aniDropTime)
                {
                    // The target is re-read every frame and aimed _height above its pivot; at 0.31
                    // s of 0.62 s the cube is halfway from _startPos.
                    transform.position = Vector3.Lerp(_startPos, new Vector3(_target.position.x, _target.position.y + _height, _target.position.z), _time / _aniDropTime);
                }
                else
                {
                    // The item is granted only when the flight completes, and the object is then
                    // destroyed at once.
                    _battleModel.PickUpItem(_itemUid, _itemId, _num);
                    DestroyImmediate(gameObject);
                }
            }
        }
    }

    void resetShowFull()
    {
        _bShowFull = false;
    }

    //拾取
    public void OnPickUp(Transform target)
    {
        _bGet = true;
        _target = target;
        _bFullPack = false;
        // A repeated pickup while a sequence is running only changes the flight's target.
        if (_animPickEnd)
        {
            _animPickEnd = false;
            Invoke("resetAnim", _aniTime);
            // These null checks let a pickup happen before the prefab has loaded; the cube still
            // flies, but its cube animations are not reset.
            if (_box != null)
            {
                _box.GetComponent<NcCurveAnimation>().ResetAnimation();
                _box.FindChild("box").GetComponent<NcCurveAnimation>().ResetAnimation();
            }
            if (_shadow != null)
                _shadow.gameObject.SetActive(false);
            _time = 0;
            // The flight starts from the cube's current position.
            _startPos = transform.position;
            _bPacking = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {

    }

    void OnTriggerStay(Collider col)
    {

    }

    void OnTriggerExit(Collider col)
    {

    }
}
