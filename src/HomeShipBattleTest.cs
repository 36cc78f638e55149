/*
 * Plays cannon animations for display. Awake takes the Animation on each of the first seven
 * children of cannon1 and cannon2 and starts one coroutine per animation. Child index 3 of each
 * runs an endless "xuli"-then-"attack" cycle; the others start "attack" once after 1 s and loop it
 * through the wrap mode.
 */
using UnityEngine;
using System.Collections;

public class HomeShipBattleTest : MonoBehaviour
{

    public GameObject cannon1;
    public GameObject cannon2;
    private Animation[] ani1;
    private Animation[] ani2;
    
	void Awake () 
    {
        ani1 = new Animation[7];
        ani2 = new Animation[7];
        // Both cannons need at least seven children, since GetChild throws on a missing index.
        for (int i = 0; i < 7; i++)
        {
            bool isJiGuangPao = false;
            ani1[i] = cannon1.transform.GetChild(i).GetComponent<Animation>();
            ani2[i] = cannon2.transform.GetChild(i).GetComponent<Animation>();
            if (i == 3)
            {
                isJiGuangPao = true;
            }
            StartCoroutine(Play(ani1[i], isJiGuangPao));
            StartCoroutine(Play(ani2[i], isJiGuangPao));
        }
	}

    IEnumerator Play(Animation ani, bool isJiGuangPao)
    {
        yield return new WaitForSeconds(1.0f);
        if (isJiGuangPao)
        {
            while (true)
            {
                ani.Play("xuli");
                yield return new WaitForSeconds(1.0f);
                bool isOk = ani.Play("attack");
                // Each cycle lasts 1 s of "xuli" plus 4.833 s after "attack", 5.833 s in all.
                yield return new WaitForSeconds(4.833f);
            }
        }
        else
        {
            ani.Play("attack");
            ani.wrapMode = WrapMode.Loop;
            yield return new WaitForSeconds(1.0f);
        }
    }
}
