/*
 * An empty component marked to run in edit mode; it defines no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MirrorLight : MonoBehaviour
{
}
