/*
 * Lights a row of gauge images in proportion to a fraction, where 1 is a full gauge; above 1, the
 * last image blinks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.FlappyCircus
{
    public class SpeedStatusViewItem : MonoBehaviour
    {
	    [SerializeField] private Image[] gaugeImages = null;

	    private float prevAmount = 0;

	    public void Initialize()
	    {
		    foreach (var gaugeImage in gaugeImages) {
			    gaugeImage.SetActive (false);
			}
	    }

	    public void ActiveGaugeImage(float amount)
	    {
		    float backupAmount = prevAmount;
		    for (int i = 0; i < this.gaugeImages.Count(); i++) {
			    
			    // Image i lights when i / n is at most the amount; with 4 images and 0.5, images 0
			    // to 2 light (0, 0.25 and 0.5).
			    float gaugeAmount = i / (float)this.gaugeImages.Count();
			    if (gaugeAmount <= amount) {
				    // Above 1, the last image alternates between successive calls: it shows and
				    // records the amount, then the next call hides it and resets prevAmount to 0.
				    if (i == this.gaugeImages.Count () - 1 && amount > 1f) {
					    if (backupAmount > 1f) {
						    this.gaugeImages [i].SetActive (false);
						    prevAmount = 0f;
						    break;
					    } else {
						    this.gaugeImages [i].SetActive (true);
						    prevAmount = amount;
					    }
				    } else {
					    this.gaugeImages [i].SetActive (true);
				    }
			    } else {
				    this.gaugeImages [i].SetActive (false);
			    }
		    }
	    }

	}
}
