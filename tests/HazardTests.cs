using UnityEngine;
using Xunit;

// Job 14: hazards.
public class HazardTests : Play
{
    [Fact]
    public void ADogChasesWhilePlayingUntilItRunsIntoAPlatformSide()
    {
        host.Start("level1");
        host.Frames(5);
        Rigidbody2D dog = Get<Rigidbody2D>("Dog");
        Assert.Equal(0f, dog.velocity.x);

        host.Click("PlayPanel");
        host.Frames(2);
        Assert.Equal(4f, dog.velocity.x);

        host.Hit("Dog", "Wall");
        host.Frames(10);
        Assert.Equal(0f, dog.velocity.x);
        NoErrors();
    }
}
