// Stands in for SRDebugger's tab interface (SRDebugger.UI.Other.IEnableTab): a tab says whether it is shown.
namespace SRDebugger.UI.Other
{
	public interface IEnableTab
	{
		bool IsEnabled { get; }
	}
}
