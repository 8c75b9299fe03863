/*
 * Holds two anchor objects; Unity adds a TweenTransform alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(TweenTransform))]
public class TweenTransformEx : MonoBehaviour
{
    public GameObject FromAnchor;

    public GameObject ToAnchor;
}
