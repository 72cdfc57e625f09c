using UnityEngine;

/// <summary>
/// Item attachment point used by InvEquipment script -- helps see which attachments are empty and which are filled.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach a childPrefab to the attachment point.
	/// </summary>
	/// <returns>The instantiated copy of the specified prefab.</returns>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again returns the existing child without making a new copy.
		// Passing null removes the current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform trans = transform;
				mChild = Instantiate(mPrefab, trans.position, trans.rotation) as GameObject;
				Transform t = mChild.transform;
				// Resetting the local transform after parenting puts the copy exactly on the point
				// at unit scale, whatever transform the prefab carries.
				t.parent = trans;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
