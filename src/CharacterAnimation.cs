/*
 * Clones its own GameObject under the configured parent, scales it to 1, places it off to one side
 * and hides its Image, then gives the clone the other of two ids. The two create methods differ
 * only in the clone's position: bottomCreate puts it at (-1000, -250) and topCreate at (1000,
 * 250). Each change method swaps the Image sprite for the atlas sprite named after the current id.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Animator))]
public class CharacterAnimation : MonoBehaviour {
	[SerializeField]
	RectTransform _parent;
	/// <summary>
	/// Set to 1 in Awake. A clone gets its id from setId, which runs after Instantiate returns, so
	/// setId overrides the Awake value.
	/// </summary>
	int _id;

	void Awake(){
		_id = 1;
	}

	public void bottomCreate()
	{
		GameObject node = Instantiate(this.gameObject);
		node.GetComponent<RectTransform> ().SetParent (_parent.transform);
		node.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
		node.GetComponent<RectTransform> ().position = new Vector3 (-1000f, -250f, 0f);
		node.name = this.name;
		node.GetComponent<Image> ().enabled = false;
		// The ids alternate: an id of 1 gives the clone 2, and any other id gives it 1, so 1 → 2
		// and 2 → 1.
		if (_id != 1) {
			node.GetComponent<CharacterAnimation> ().setId (1);
		} else {
			node.GetComponent<CharacterAnimation> ().setId (2);
		}
	}

	public void topCreate()
	{
		GameObject node = Instantiate(this.gameObject);
		node.GetComponent<RectTransform> ().SetParent (_parent.transform);
		node.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
		node.GetComponent<RectTransform> ().position = new Vector3 (1000f, 250f, 0f);
		node.name = this.name;
		node.GetComponent<Image> ().enabled = false;
		if (_id != 1) {
			node.GetComponent<CharacterAnimation> ().setId (1);
		} else {
			node.GetComponent<CharacterAnimation> ().setId (2);
		}
	}

	public void setId(int id)
	{
		_id = id;
	}

	public void changeBottomImage()
	{
		Sprite[] images = Resources.LoadAll<Sprite>("Atlas/LoadingBottomAtlas");
		// The sprite name is the id padded to three digits, so id 2 looks for "002". If no name
		// matches, Array.Find returns null and the Image is left without a sprite.
		gameObject.GetComponent<Image> ().sprite = System.Array.Find<Sprite> (images, sprite => sprite.name.Equals(_id.ToString().PadLeft(3, '0')));
	}

	public void changeTopImage()
	{
		Sprite[] images = Resources.LoadAll<Sprite>("Atlas/LoadingTopAtlas");
		// Uses the same naming rule as changeBottomImage, applied to the top atlas.
		gameObject.GetComponent<Image> ().sprite = System.Array.Find<Sprite> (images, sprite => sprite.name.Equals(_id.ToString().PadLeft(3, '0')));	
	}

	public void destroy()
	{
		Destroy (this.gameObject);
	}
}
