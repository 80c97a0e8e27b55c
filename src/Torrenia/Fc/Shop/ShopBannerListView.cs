/*
 * Shows a rotating shop banner. Initialize must run before Prepare, which fetches banner info,
 * loads each banner's sprite and then builds the first banner view. With two or more sprites,
 * SetBanner also sets up the indicator dots, the drag callbacks and a three-second auto-advance in
 * Update. Each move changes currentBanner with wrap-around, recolours the dots, animates the
 * current banner out and instantiates the next one from the opposite side. The timer, drags and
 * dot clicks all share timeElapsed, so any move or click restarts the countdown.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torrenia.Fc.Shop
{
	public class ShopBannerListView : MonoBehaviour
	{
		[SerializeField] private GameObject parentObj;
		[SerializeField] private GameObject bannerPrefab;
		[SerializeField] private EntryPointCreate entryPointList;

		private ShopBannerModel bannerModel;
		private BannerAnimetion bannerAnim;
		private ShopBannerView banner;
		private ControlDrag controlDrag;
		private List<Sprite> spriteList;
		private List<int> bannerIndexList;
		private bool isSlide;
		private int currentBanner;

		private float timeElapsed;
		private float timeOut;

		private void Update()
		{
			// isSlide stays false until SetBanner finds at least two sprites, so a single banner
			// never auto-advances.
			if (!isSlide) return;

			this.timeElapsed += Time.deltaTime;

			// banner is null until the first CreateBannerObj coroutine finishes, so the timer
			// cannot slide before any banner exists.
			if (this.banner != null && this.timeElapsed >= this.timeOut)
			{
				this.MoveOutSideLeft();
			}
		}

		public IObservable<Unit> Initialize()
		{
			this.bannerModel = new ShopBannerModel();
			this.bannerModel.Initialize();

			this.spriteList = new List<Sprite>();
			this.bannerIndexList = new List<int>();
			this.isSlide = false;
			this.currentBanner = 0;

			this.timeElapsed = 0f;
			// Seconds between automatic slides.
			this.timeOut = 3f;
			
			return Observable.ReturnUnit();
		}

		public IEnumerator Prepare()
		{
			// Waits for the API round trip so BannerList is filled, or left null, before it is
			// read.
			yield return this.bannerModel.FetchShopBannerInfo().ToYieldInstruction();

			if (this.bannerModel.Info.BannerList != null)
			{
				var index = -1;
				foreach (var banner in this.bannerModel.Info.BannerList)
				{
					index++;
					// Banners with a null or empty URL are skipped, so spriteList can end up
					// shorter than BannerList; bannerIndexList keeps each sprite's BannerList
					// index.
					if (banner.BannerUrl == null || banner.BannerUrl == string.Empty) continue;

					// Textures load one after another, and each sprite is fetched by the same URL
					// only after its load finishes.
					yield return this.StartCoroutine(ResourceManager.loadTexture(banner.BannerUrl, null));

					this.spriteList.Add(ResourceManager.getSprite(banner.BannerUrl));
					this.bannerIndexList.Add(index);
				}

				SetBanner();
			}
		}

		private void SetBanner()
		{
			var bannerCount = this.spriteList.Count;
			
			if (0 >= bannerCount) return;
			// With one sprite, no dots or drag handlers are set up and controlDrag stays null,
			// which also skips the animation setup in CreateBannerObj.
			this.isSlide = 2 <= bannerCount;

			if (this.isSlide)
			{
				this.entryPointList.Create(bannerCount, ClickEntryPoint);
				this.entryPointList.changeColor(0);

				this.controlDrag = this.gameObject.GetComponent<ControlDrag>();
				this.controlDrag.setDelegate(MoveOutSideLeft, MoveOutSideRight);
			}

			// The first banner uses isLeft false and isFirst true.
			StartCoroutine(CreateBannerObj(false, true));
		}

		private IEnumerator CreateBannerObj(bool isLeft, bool isFirst)
		{
			var bannerView = this.parentObj.Instantiate<ShopBannerView>(this.bannerPrefab, false);
			// currentBanner indexes spriteList and bannerIndexList, which map it to BannerList.
			yield return bannerView.Initialize(this.spriteList[this.currentBanner], this.bannerModel.Info.BannerList[this.bannerIndexList[this.currentBanner]].Category).ToYieldInstruction();

			// The field now points at the new view, and the outgoing view keeps running the out
			// animation it was given.
			this.banner = bannerView;

			if (this.controlDrag != null)
			{
				this.bannerAnim = this.banner.gameObject.GetComponent<BannerAnimetion>();
				this.bannerAnim.setAnimetion(isLeft, isFirst);
			}
		}

		private void ClickEntryPoint(int select)
		{
			// Taps made while a slide animates are ignored, apart from the timer reset at the end.
			if (!this.bannerAnim.isPlayAnimation())
			{
				if (this.currentBanner != select)
				{
					// Direction follows the dot order. For example, going from banner 1 to dot 3
					// slides out left, while going from 1 to dot 0 slides out right.
					if (this.currentBanner < select)
					{
						currentBanner = select;

						this.entryPointList.changeColor(currentBanner);
						this.bannerAnim.moveOutSideLeft();

						StartCoroutine(CreateBannerObj(false, false));
					}
					else
					{
						currentBanner = select;

						this.entryPointList.changeColor(currentBanner);
						this.bannerAnim.moveOutSideRight();

						StartCoroutine(CreateBannerObj(true, false));
					}
				}
				
				// Tapping the dot that is already shown plays the sound without sliding.
				SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
			}

			// Any dot click postpones the next automatic slide by a full timeOut.
			this.timeElapsed = 0f;
		}

		private void MoveOutSideLeft()
		{
			if (!this.bannerAnim.isPlayAnimation())
			{
				this.currentBanner++;

				// Wraps forward: with 3 sprites, index 2 goes to 0.
				if (this.currentBanner >= this.spriteList.Count)
				{
					this.currentBanner = 0;
				}

				this.entryPointList.changeColor(this.currentBanner);
				this.bannerAnim.moveOutSideLeft();

				StartCoroutine(CreateBannerObj(false, false));

				// A call from Update only happens once timeElapsed has reached timeOut, so the
				// automatic slide plays no sound, while an earlier drag does.
				if (this.timeElapsed < this.timeOut)
				{
					SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
				}
			}

			this.timeElapsed = 0f;
		}

		private void MoveOutSideRight()
		{
			if (!this.bannerAnim.isPlayAnimation())
			{
				this.currentBanner--;

				if (0 > this.currentBanner)
				{
					// Wraps backward: with 3 sprites, index 0 goes to 2.
					this.currentBanner = this.spriteList.Count - 1;
				}
				
				this.entryPointList.changeColor(this.currentBanner);
				this.bannerAnim.moveOutSideRight();
				
				StartCoroutine(CreateBannerObj(true, false));

				if (this.timeElapsed < this.timeOut)
				{
					SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
				}
			}

			this.timeElapsed = 0f;
		}
	}
}
