/// <summary>
/// A group queued by AddCreatAssignNpcGroup; a forced one spawns even if it spawned before.
/// </summary>
public struct AssignGroupData
{
	public int groupID;
	public bool isForceAdd;
}
