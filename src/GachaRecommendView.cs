/*
 * Shows a recommended card's image, taken from ResourceManager by the model's recommend URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaRecommendView : MonoBehaviour
{
	[SerializeField] private Image _image;

	public void create(GachaRecommendCardDetailModel model) {
		_image.sprite = ResourceManager.getSprite (model._recommendUrl);
	}
}
