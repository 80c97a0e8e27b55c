/*
 * Declares a view over a ViewModel: Initialize takes the model, while prepare, open, close and
 * execute return Unit observables.
 */
using System;
using UnityEngine;
using UniRx;


namespace Torrenia.Fc {
    /// <summary>
    /// ビューの準備状態
    /// </summary>
    public interface IView<T> where T : ViewModel {
        void Initialize(T model);
        IObservable<Unit> Prepar();
        IObservable<Unit> Open();
        IObservable<Unit> Close();
        IObservable<Unit> Execute();
    }
}
