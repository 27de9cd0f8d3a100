using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using SilverlightApplication1;
using Xunit;

// One class: the click count is static, shared by every MainPage.
public class AppTests
{
    readonly App app = new App();

    /// <summary>
    /// Both helpers go through the names registered when the page's XAML loaded, so they need Start
    /// first.
    /// </summary>
    string Text() => ((TextBlock)app.RootVisual.FindName("textBlock1")).Text;
    Polyline Poly() => (Polyline)app.RootVisual.FindName("Poly1");

    [Fact]
    public void StartShowsThePageWithTheSpiralCentre()
    {
        app.Start();
        Assert.Equal("Click a button", Text());
        Assert.Equal([new Point { X = 400, Y = 150 }], Poly().Points);
    }

    [Fact]
    public void ButtonsClickOnceAHundredTimesAndClear()
    {
        app.Start();
        Assert.True(app.Click("button1"));
        Assert.Equal("button clicked 1 times", Text());
        Assert.Equal(424.5, Poly().Points[1].X, 1);
        Assert.Equal(194.8, Poly().Points[1].Y, 1);
        app.Click("button2");
        Assert.Equal("button clicked 101 times", Text());
        Assert.Equal(102, Poly().Points.Count);
        // button3 empties the points and resets the count, since the next button1 reads 1 again.
        app.Click("button3");
        Assert.Empty(Poly().Points);
        app.Click("button1");
        Assert.Equal("button clicked 1 times", Text());
        // Click returns false because FindName yields null, not a Button.
        Assert.False(app.Click("bogus"));
    }

    [Fact]
    public void UnhandledErrorIsReportedToThePage()
    {
        var error = new StringWriter();
        Console.SetError(error);
        // Run rethrows unless App's handler sets Handled, so passing shows it does; the inner
        // double quotes become single quotes.
        app.Run(() => throw new Exception("say \"hi\""));
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application say 'hi'", error.ToString());
    }
}
