/*
 * Holds small callbacks for an animated quest object: short timed coroutines, a boss-arrival SE, a
 * delayed fade-out and an item-get trigger that defers to the parent QuestAnim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestAnimtionRoot : MonoBehaviour {

    IEnumerator raidBossAnim()
    {

        // Started without being waited on, so this coroutine ends after one frame while the 0.5
        // second wait for the raid boss alternative runs on its own.
        StartCoroutine(waitRaidBossInfo());

        yield return true;

    }

    IEnumerator waitRaidBossInfo()
    {
        yield return new WaitForSeconds(0.5f);
        SingletonMonoBehaviour<RaidBossManager>.Instance.setActiveRaidBossAlternative();
    }

    IEnumerator setItemFadeIn()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator setSaleItemFadeIn()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator getItemFadeOut()
    {
        yield return null;
    }

    IEnumerator getSaleItemFadeOut()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator setStageBossIconFadeIn()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator destroyCharacter()
    {
        yield return new WaitForSeconds(0.25f);
        // The object is deactivated after 0.25 seconds, not destroyed.
        gameObject.SetActive(false);
    }

    public void charaSerifStart()
    {

    }

    public void PlayComeBossSE()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_025);
    }

    public void setPopUp()
    {
   
    }
   

    public void playFadeout()
    {   
        StartCoroutine(animPlay());
    }

    IEnumerator animPlay()
    {
        yield return new WaitForSeconds(0.3f);
        // The Animator is looked up on this object when the 0.3 second delay ends, not when
        // playFadeout is called.
        GetComponent<Animator>().Play("ItemAnimFadeOut");
    }


    public void endAnim()
    {
        this.gameObject.SetActive(false);
    }


    public void getItem()
    {
        QuestAnim animController = GetComponentInParent<QuestAnim>();
        // Skips the item-get animation while QuestAnim reports that one is already running.
        if (!animController._isAnimation)
        {
            GetComponentInParent<QuestAnim>().playItemGetAnimation();
        }


    }
}
