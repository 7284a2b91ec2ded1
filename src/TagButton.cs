/*
 * Carries one integer, customTag, set per object in the Inspector.
 */
using UnityEngine;

public class TagButton : MonoBehaviour {

    public int customTag;
}
