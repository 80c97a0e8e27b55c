using TORVATRA.Unity;
using Xunit;

public class BuildTests
{
    [Fact]
    public void TaskEventArgsReadsResultFromItsParameters()
    {
        var args = new TaskEventArgs(default(TaskEventClassType), default(TaskEventType));
        Assert.Null(args.Result);
    }
}
