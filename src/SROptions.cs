/*
 * Holds one shared options object whose UserId property shows the current user's id under the
 * UserInfo category. Its nested attribute classes attach display metadata (a numeric range, a step
 * size, a sort priority and a display name) to properties or methods. OnPropertyChanged forwards a
 * property's name to any PropertyChanged handlers.
 */
using System;
using System.ComponentModel;

public class SROptions
{
  [SROptions.DisplayName("UserId"), CategoryAttribute("UserInfo")]
  public int UserId
  {
     get
     {
	return UserInfo.getUserId();
     }
  }

  public event SROptionsPropertyChanged PropertyChanged;

  /// <summary>
  /// Created once when the type is initialised, so every read of Current returns this same
  /// instance.
  /// </summary>
  private static readonly SROptions _current = new SROptions();
  public static SROptions Current
  {
    get { return _current; }
  }

  public void OnPropertyChanged(string propertyName)
  {
    // The null check skips raising the event when no handler is subscribed.
    if (this.PropertyChanged != null)
      this.PropertyChanged(this, propertyName);
  }

  [AttributeUsage(AttributeTargets.Property)]
  public sealed class NumberRangeAttribute : System.Attribute
  {
    public readonly double Max;
    public readonly double Min;

    public NumberRangeAttribute(double min, double max)
    {
      this.Min = min;
      this.Max = max;
    }
  }

  [AttributeUsage(AttributeTargets.Property)]
  public sealed class IncrementAttribute : System.Attribute
  {
    public readonly double Increment;

    public IncrementAttribute(double increment)
    {
      this.Increment = increment;
    }
  }

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
  public sealed class SortAttribute : System.Attribute
  {
    public readonly int SortPriority;

    public SortAttribute(int priority)
    {
      this.SortPriority = priority;
    }
  }


  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
  public sealed class DisplayNameAttribute : System.Attribute
  {
    public readonly string Name;

    public DisplayNameAttribute(string name)
    {
      this.Name = name;
    }
  }
}
