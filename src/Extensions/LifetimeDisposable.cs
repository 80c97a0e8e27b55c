namespace Extensions
{
    using System;
    using UniRx;

    /// <summary>
    /// Owns the subscriptions added to LifetimeDisposables and ends them all on Dispose.
    /// </summary>
    public class LifetimeDisposable : IDisposable
    {
        public CompositeDisposable LifetimeDisposables { get; private set; }

        public LifetimeDisposable()
        {
            LifetimeDisposables = new CompositeDisposable();
        }

        public virtual void Dispose()
        {
            LifetimeDisposables.Dispose();
        }
    }
}
