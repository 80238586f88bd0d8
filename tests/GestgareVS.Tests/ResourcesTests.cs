/*
 * Checks that the LogoHS resource, looked up in the assembly that contains clsINI, loads as a
 * Bitmap of 130×33 pixels.
 */
using System.Drawing;
using System.Resources;
using GestgareVS;
using Xunit;

namespace GestgareVS.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void LogoHS_LoadsAsBitmapOfPictureBoxSize()
        {
            ResourceManager oRisorse = new ResourceManager("GestgareVS.Properties.Resources", typeof(clsINI).Assembly);
            Bitmap oLogo = Assert.IsType<Bitmap>(oRisorse.GetObject("LogoHS"));
            Assert.Equal(new Size(130, 33), oLogo.Size);
        }
    }
}
