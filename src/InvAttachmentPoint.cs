using UnityEngine;

/// <summary>
/// Attachment point to tie to the equipment system.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again returns the existing child. Passing null destroys the
		// child without making a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform trans = transform;
				mChild = Instantiate(mPrefab, trans.position, trans.rotation);
				Transform t = mChild.transform;
				// The local transform is reset after parenting, so the instance sits exactly on
				// this point with unit scale.
				t.parent = trans;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
