using UnityEngine;
using Xunit;

/// <summary>The boot scene's jobs.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void TermsPanelShowsUntilAcceptedAndStaysAcceptedAfterRestart()
    {
        var terms = (TermsAndPolicyController)Engine.BuildScene("TermsAndPolicyController")[0];
        Engine.Step();
        Assert.True(terms.termsAndPolicyControllerPanel.activeSelf);

        terms.AcceptTermAndPolicyButton();
        Restart();

        terms = (TermsAndPolicyController)Engine.BuildScene("TermsAndPolicyController")[0];
        Engine.Step();
        Assert.False(terms.termsAndPolicyControllerPanel.activeSelf);
    }
}
