using UnityEngine;

/// <summary>
/// Values are explicit, so reordering entries keeps each bone's number.
/// </summary>
public enum EBoneType
{
	eBoneType_pelvis    = 0,    //  Pelvis bone index
	eBoneType_RShoulder = 1,    //  Right Shoulder bone index
	eBoneType_LShoulder = 2,    //  Left Shoulder bone index
	eBoneType_LHip = 3,    //  Left Hip bone index
	eBoneType_RHip = 4,    //  Right Hip bone index
	eBoneType_Chest = 5,    //  Chest bone index
	
	eBoneType_Max = 6,    //  Bone count
	
}
