/// <summary>
/// Occurs when a property is changed on the underlying object.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
