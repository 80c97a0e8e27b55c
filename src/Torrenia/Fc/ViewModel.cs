using Extensions;

namespace Torrenia.Fc {
    /// <summary>
    /// The model that a screen's views share; its subscriptions end with it (LifetimeDisposables).
    /// </summary>
    public abstract class ViewModel : LifetimeDisposable {
        /// <summary>
        /// Called once, before the views are given the model.
        /// </summary>
        public virtual void Initialize() {
        }
    }
}
