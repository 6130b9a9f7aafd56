/*
 * Holds a per-object flag that, when set, keeps MainShurikenMove from dragging or merging the
 * object.
 */
using UnityEngine;

public class MainShurikenCtrl : MonoBehaviour
{
    public bool isMargnet;
}
