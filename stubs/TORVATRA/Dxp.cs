// Stands in for the TORVATRA SDK's DXP (cross-promotion) plugin pieces: DxpService, the incentive
// callback's response model, and the tween and delay helpers its banner uses. The offer wall is a
// portal page, not rebuilt: opening it shows nothing.
using System;
using UniRx;
using UnityEngine;

namespace TORVATRA.Games.Dxp
{
	public class DxpService
	{
		static readonly DxpService instance = new DxpService();

		public static DxpService GetInstance() { return instance; }

		public void OpenOfferWallDialog() { }
	}

	/// <summary>The JSON message the native plugin hands to OnGetIncentiveSuccess.</summary>
	public class GetIncentiveResponseModel
	{
		public class Data
		{
			public string userId;
			public string fromAppId;
		}

		public string result;
		public Data[] data;

		public static GetIncentiveResponseModel Parse(string message)
		{
			return LitJson.JsonMapper.ToObject<GetIncentiveResponseModel>(message);
		}

		public bool ExistsIncentive() { return data != null && data.Length > 0; }
	}
}

namespace TORVATRA.Unity
{
	static class Tween
	{
		/// <summary>From start by change over duration seconds, one value per frame of the given stream, easing in.</summary>
		public static IObservable<float> QuadEaseIn(IObservable<UniRx.Unit> frames, float start, float change, float duration)
		{
			return Run(frames, duration, t => start + change * t * t);
		}

		/// <summary>As QuadEaseIn, easing out.</summary>
		public static IObservable<float> QuadEaseOut(IObservable<UniRx.Unit> frames, float start, float change, float duration)
		{
			return Run(frames, duration, t => start - change * t * (t - 2f));
		}

		static IObservable<float> Run(IObservable<UniRx.Unit> frames, float duration, Func<float, float> ease)
		{
			return Observable.Create<float>(observer => {
				float elapsed = 0f;
				return frames.Subscribe(_ => {
					elapsed += Time.deltaTime;
					if (elapsed < duration) observer.OnNext(ease(elapsed / duration));
					else observer.OnCompleted();
				});
			});
		}
	}

	static class ObservableDelayExtensions
	{
		/// <summary>Delays each value by a time read when the value arrives.</summary>
		public static IObservable<T> Delay<T>(this IObservable<T> source, Func<TimeSpan> dueTime)
		{
			return source.SelectMany(x => Observable.Timer(dueTime()).Select(_ => x));
		}
	}
}
