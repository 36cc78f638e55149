/*
 * Fills a UILabel with the text that Lua's TableData.getWords returns for Id, on Awake and
 * whenever InitWords is called, and registers with LanguageManager.
 */
using UnityEngine;
using LuaFramework;

public class UIWords : MonoBehaviour
{
    public UILabel Label;
    public int Id;   
	// Use this for initialization
	void Awake ()
	{
	    Label = this.GetComponent<UILabel>();
        if (null == Label)
        {
			return;
        }
        LanguageManager.Instance.AddLabel(this);
	    InitWords();
	}



    void OnDestroy()
    {
        LanguageManager.Instance.RemoveLabel(this); 
    }

    public void InitWords()
    {
        // Any failure in the Lua call or in reading its result leaves the label text unchanged.
        try
        {
            object[] ret = Util.CallMethod("TableData", "getWords", this, Id);
            string widgets = ret[0].ToString();
            Label.text = widgets;
        }     
        catch(System.Exception)
        {

        }
    }



}
