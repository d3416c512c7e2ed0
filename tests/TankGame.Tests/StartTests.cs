using Microsoft.Xna.Framework;
using Xunit;

namespace TankGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void OneFrameLoadsTheContentAndDrawsTheTankAtTheCentre()
        {
            using (MainGame game = new MainGame())
            {
                game.RunOneFrame();
                int width = game.GraphicsDevice.PresentationParameters.BackBufferWidth;
                int height = game.GraphicsDevice.PresentationParameters.BackBufferHeight;
                Color[] pixels = new Color[width * height];
                game.GraphicsDevice.GetBackBufferData(pixels);

                Assert.NotEqual(Color.CornflowerBlue, pixels[height / 2 * width + width / 2]);
                Assert.Equal(Color.CornflowerBlue, pixels[0]);
            }
        }
    }
}
