/*
 * Runs the real game for one frame with a graphics device and the content files. The first test
 * reads the back buffer to check that something is drawn at the centre of the screen. The second
 * test loads the tank part models, turns the hull, and checks how a part's own bone transform
 * combines with the tank's placement when it is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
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
                // RunOneFrame loads the content and runs one update and draw, so the device and
                // back buffer exist before they are read.
                game.RunOneFrame();
                int width = game.GraphicsDevice.PresentationParameters.BackBufferWidth;
                int height = game.GraphicsDevice.PresentationParameters.BackBufferHeight;
                Color[] pixels = new Color[width * height];
                game.GraphicsDevice.GetBackBufferData(pixels);

                // Pixels are stored row by row, so the centre sits at y * width + x; for an 800 by
                // 480 buffer that is 240 * 800 + 400.
                Assert.NotEqual(Color.CornflowerBlue, pixels[height / 2 * width + width / 2]);
                // The corner keeps the clear colour, so the tank is not filling the whole screen.
                Assert.Equal(Color.CornflowerBlue, pixels[0]);
            }
        }

        [Fact]
        public void BoneTransformsApplyInPartSpaceBeforeTheTankMovesTheParts()
        {
            using (MainGame game = new MainGame())
            {
                game.RunOneFrame();
                Model body = game.Content.Load<Model>("chbody");
                TankModel tank = new TankModel(body, game.Content.Load<Model>("chturret"), game.Content.Load<Model>("chbarrel"), game.Content.Load<Texture2D>("Skin0"));
                // 450 left updates turn the hull 90 degrees, as TankModelTests also expects.
                for (int i = 0; i < 450; i++)
                    tank.Update(new GameTime(), new KeyboardState(Keys.Left));
                body.Root.Transform = Matrix.CreateTranslation(10, 0, 0);

                tank.Draw(Matrix.Identity, Matrix.Identity, Matrix.Identity);

                // A 90 degree Y rotation maps (10, 0, 0) to (0, 0, -10), since x' = 10 cos 90 and
                // z' = -10 sin 90. If the bone offset were applied after the tank's own transform,
                // the part would stay at X = 10.
                Vector3 moved = Vector3.Transform(Vector3.Zero, ((BasicEffect)body.Meshes[0].Effects[0]).World);
                Assert.Equal(0, moved.X, 3);
                Assert.Equal(-10, moved.Z, 3);
            }
        }
    }
}
