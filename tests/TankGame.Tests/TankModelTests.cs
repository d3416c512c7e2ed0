/*
 * Drives TankModel.Update with synthetic keyboard states and reads its private part matrices by
 * reflection, so the tank can be built with null parts and needs no graphics device. The tests
 * check drive distance per update, hull turning, the turret and barrel limits, and that turret and
 * barrel matrices are stacked on the hull's. xUnit creates a new class instance for each test, so
 * each test starts from an untouched tank.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace TankGame.Tests
{
    public class TankModelTests
    {
        TankModel tank = new TankModel(null, null, null, null);

        /// <summary>
        /// Each GameTime is empty, so the expected distances and angles count steps per call.
        /// </summary>
        void Press(int updates, params Keys[] keys)
        {
            for (int i = 0; i < updates; i++)
                tank.Update(new GameTime(), new KeyboardState(keys));
        }

        Matrix Transform(string name)
        {
            // The names must match TankModel's private fields. After a rename, GetField returns
            // null and GetValue throws.
            return (Matrix)typeof(TankModel).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tank);
        }

        Matrix Body { get { return Transform("tankBodyTransform"); } }
        Matrix Turret { get { return Transform("tankTurretTransform"); } }
        Matrix Barrel { get { return Transform("tankBarrelTransform"); } }

        static void Near(Matrix expected, Matrix actual)
        {
            // Compares all 16 entries to three decimals, which absorbs float drift from hundreds
            // of small rotations.
            for (int i = 0; i < 16; i++)
                Assert.Equal(expected[i], actual[i], 3);
        }

        [Fact]
        public void UpDrivesTwoUnitsAlongXDownBackAndUpWinsOverDown()
        {
            Press(1, Keys.Up);
            Near(Matrix.CreateTranslation(2, 0, 0), Body);
            // Each Down update moves -2, so 2 - 6 = -4.
            Press(3, Keys.Down);
            Near(Matrix.CreateTranslation(-4, 0, 0), Body);
            // With both keys held each update adds +2, so -4 + 4 = 0.
            Press(2, Keys.Up, Keys.Down);
            Near(Matrix.CreateTranslation(0, 0, 0), Body);
        }

        [Fact]
        public void LeftTurnsTheHullAndUpFollowsTheHeadingWithTurretAndBarrelOnTheHull()
        {
            Press(450, Keys.Left);
            Press(1, Keys.Up);
            // A 90 degree heading turns the (2, 0, 0) drive step into (0, 0, -2).
            Matrix expected = Matrix.CreateRotationY(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(0, 0, -2);
            Near(expected, Body);
            Near(expected, Turret);
            Near(expected, Barrel);
            // Turning back restores only the heading; the position stays where the drive left it.
            Press(450, Keys.Right);
            Near(Matrix.CreateTranslation(0, 0, -2), Body);
        }

        [Fact]
        public void TurretStopsAtNinetyDegreesEachWayRelativeToTheHull()
        {
            Press(100, Keys.Left);
            Press(1, Keys.Up);
            Press(200, Keys.PageUp);
            // The limit is measured from the turned hull, not from world axes.
            Near(Matrix.CreateRotationY(MathHelper.ToRadians(90)) * Body, Turret);
            Press(400, Keys.PageDown);
            Near(Matrix.CreateRotationY(MathHelper.ToRadians(-90)) * Body, Turret);
        }

        [Fact]
        public void BarrelStopsAtThreeDegreesEachWayAndRidesOnTheTurret()
        {
            // The turret is turned first, so the barrel's 3 degree limit is checked on top of a
            // turned turret.
            Press(30, Keys.PageUp);
            Press(10, Keys.Home);
            Near(Matrix.CreateRotationZ(MathHelper.ToRadians(3)) * Turret, Barrel);
            Press(20, Keys.End);
            Near(Matrix.CreateRotationZ(MathHelper.ToRadians(-3)) * Turret, Barrel);
        }
    }
}
