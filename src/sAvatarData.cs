/*
 * Plain data holder with three ids, a flag, and paired five-slot value and flag arrays.
 */
using UnityEngine;

public class sAvatarData {
    public int   teamId;
    public int   panelId;
    public int   friendId;
    public bool  isSingle = false;

    public float  [] Attr = new float[5];
    public bool [] Mask = new bool[5];
}
