/*
 * Switches the monster between its own look and the pet's. Start moves the pet's children under
 * the monster, hides them and the pet, and stores the avatar and controller of both Animators.
 * Each onClick flips which child set is active and which stored pair the monster's Animator uses.
 * bChange starts false, so the first click shows the pet set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplaceModel : MonoBehaviour {

    public GameObject monster;
    public GameObject pet;
    bool bChange;
    Avatar _monAvatar;
    RuntimeAnimatorController _monAC;

    Avatar _petAvatar;
    RuntimeAnimatorController _petAC;



    List<Transform> _petChild = new List<Transform>();

	// Use this for initialization
	void Start () {

        // Counts down because each reparented child leaves pet and shifts the remaining indices.
        for (int i = pet.transform.childCount - 1; i >= 0; --i )
        {
            Transform c = pet.transform.GetChild(i);
            c.parent = monster.transform;
            c.transform.localPosition = Vector3.zero;
            c.gameObject.SetActive(false);
            _petChild.Add(c);
        }
        pet.SetActive(false);

        Animator anim = monster.GetComponent<Animator>();
        _monAvatar = anim.avatar;
        _monAC = anim.runtimeAnimatorController;

        Animator pAnim = pet.GetComponent<Animator>();
        _petAvatar = pAnim.avatar;
        _petAC = pAnim.runtimeAnimatorController;
	}
	
    public void onClick()
    {
        for (int i = monster.transform.childCount - 1; i >= 0; --i )
        {
            // This loop also touches the moved pet children, but the next loop sets them back to
            // the opposite state.
            monster.transform.GetChild(i).gameObject.SetActive(bChange);
        }
        for (int i = 0; i < _petChild.Count; ++i)
        {
            _petChild[i].gameObject.SetActive(!bChange);
        }

        Animator anim = monster.GetComponent<Animator>();
        if (bChange)
        {
            anim.avatar = _monAvatar;
            anim.runtimeAnimatorController = _monAC;
        }
        else
        {
            anim.avatar = _petAvatar;
            anim.runtimeAnimatorController = _petAC;
        }

        anim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

        bChange = !bChange;
    }
}
