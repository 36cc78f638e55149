/*
 * Static helpers that let Lua scripts register callbacks and restyle NGUI widgets. Each delegate
 * helper wraps a LuaFunction in an NGUI delegate type, forwarding the delegate's arguments to
 * func.Call. The LuaFunction therefore has to stay usable for as long as the delegate is
 * registered. The other helpers recolor labels, gray out sprites, set sprite flips, or add and
 * clear tween-finished and button-click callbacks on a given object.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public static class UIHelper
{
    public static UIEventListener.VoidDelegate VoidDelegate(LuaFunction func)
    {
        var action = new UIEventListener.VoidDelegate(delegate(GameObject go)
        {
            func.Call(go);
        });
        return action;
    }
    public static UIController.OpenDelegate OpenDelegate(LuaFunction func)
    {
        var action = new UIController.OpenDelegate(delegate(GameObject go)
        {
            func.Call(go);
        });
        return action;
    }
    public static UIEventListener.VectorDelegate VectorDelegate(LuaFunction func)
    {
        var action = new UIEventListener.VectorDelegate(delegate(GameObject go, Vector2 delta)
        {
            func.Call(go,delta);
        });
        return action;
    }

    public static UIEventListener.BoolDelegate BoolDelegate(LuaFunction func)
    {
        var action = new UIEventListener.BoolDelegate(delegate(GameObject go, bool state)
        {
            func.Call(go,state);
        });
        return action;
    }


    public static EventDelegate.Callback EventDelegate(LuaFunction func)
    {
        // This is returned as a bare Callback; the caller has to wrap it in an EventDelegate to
        // add it to an NGUI event list.
        EventDelegate.Callback action = delegate()
        {
            func.Call();
        };
        return action;
    }
    public static UITable.OnReposition RepositionDelegate(LuaFunction func)
    {
        UITable.OnReposition action = delegate()
        { 
             func.Call();

        };
     

        return action;
    }

    public static void test()
    {
        Debug.Log("CS-------------------------------test");
    }
    // 修改对象颜色
    public static void ChangeColor(Transform tf, Color col)
    {
        // GetComponentsInChildren includes the transform itself and, with the default argument,
        // only active objects.
        UILabel[] labels = tf.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            label.color = col;
        }
        
        // Sprites are grayed only when the color is exactly Color.gray; other colors recolor
        // labels only, and no path here ungrays sprites.
        if (col.Equals(Color.gray))
        {
            UISprite[] sprites = tf.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                sprite.setGray(true);
            }
        }
    }

    public static void ChangeLabelColor(Transform tf, Color col)
    {
        UILabel[] labels = tf.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            label.color = col;
        }
    }

    public static void ChangeSpriteFlip(Transform tf, int type)
    {
        // The int is cast straight to the Flip enum by its numeric value, with no range check.
        tf.GetComponent<UIBasicSprite>().flip = (UIBasicSprite.Flip)type;
    }
    public static void TweenerFinishedAdd(GameObject obj ,LuaFunction func)
    {
        EventDelegate.Callback action = delegate()
        {
            func.Call();
        };
        // Callbacks are appended, so earlier ones stay attached until TweenerFinishedRemoveAll
        // clears them.
        obj.GetComponent<UITweener>().AddOnFinished(action);
        
    }

    public static void TweenerFinishedRemoveAll(GameObject obj)
    {
        obj.GetComponent<UITweener>().RemoveOnFinishedAll();
    }

    public static void UIButtonOnClickAdd(GameObject obj, LuaFunction func)
    {
        EventDelegate.Callback action = delegate()
        {
            func.Call();
        };
        EventDelegate eventd = new EventDelegate(action);
        UIButton button = obj.GetComponent<UIButton>();
        // Objects without a UIButton are skipped without error.
        if (button != null)
        {
            button.onClick.Add(eventd);
        }
    }

    public static void UIButtonOnClickRemove(GameObject obj, LuaFunction func)
    {
        EventDelegate.Callback action = delegate()
        {
            func.Call();
        };
        EventDelegate eventd = new EventDelegate(action);
        UIButton button = obj.GetComponent<UIButton>();
        if (button != null)
        {
            button.onClick.Remove(eventd);
        }
    }

    public static void UIButtonOnClickRemoveAll(GameObject obj)
    {
        UIButton button = obj.GetComponent<UIButton>();
        if (button != null)
        {
            button.onClick.Clear();
        }
    }

}
