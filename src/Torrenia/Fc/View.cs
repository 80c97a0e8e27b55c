using System;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc {
    /// <summary>
    /// A view of a ViewModel. Each step finishes at once unless the view overrides it.
    /// </summary>
    public abstract class View<T> : MonoBehaviour, IView<T> where T : ViewModel {
        protected T model;

        public virtual void Initialize(T model) {
            this.model = model;
        }

        public virtual IObservable<Unit> Prepar() {
            return Observable.ReturnUnit();
        }

        public virtual IObservable<Unit> Open() {
            return Observable.ReturnUnit();
        }

        public virtual IObservable<Unit> Close() {
            return Observable.ReturnUnit();
        }

        public virtual IObservable<Unit> Execute() {
            return Observable.ReturnUnit();
        }
    }
}
