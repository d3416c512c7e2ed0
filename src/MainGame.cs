/*
 * Runs a single-tank scene. LoadContent loads three model parts and one texture into a TankModel
 * and fixes a camera. Update reads the keyboard once per frame and hands that state to the tank,
 * and Draw renders the tank with the stored matrices. The tank is created in LoadContent, which
 * the framework runs from base.Initialize, so it exists before the first Update or Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TankGame
{
    class MainGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Model tankBody;
        Model tankTurret;
        Model tankBarrel;   
        Texture2D tankTexture; 

        TankModel tank;

        //矩阵们们们们们们们
        Matrix world;
        Matrix view;
        Matrix projection;

        //键盘状态！！！！！
        KeyboardState keyboardState;

        public MainGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            //大概就是读取模型们们们们们们们们们吧
            tankBody = Content.Load<Model>("chbody");
            tankTurret = Content.Load<Model>("chturret");
            tankBarrel = Content.Load<Model>("chbarrel");
            tankTexture = Content.Load<Texture2D>("Skin0");

            //创建一个坦克来放置上面的某些东西
            tank = new TankModel(tankBody, tankTurret, tankBarrel, tankTexture);

            //世界，观察者，投影们们们们们们们
            world = Matrix.Identity;
            // The camera sits 500 units out on +Z, looking at the origin where the tank starts.
            view = Matrix.CreateLookAt(new Vector3(0, 0, 500), Vector3.Zero, Vector3.Up);
            // The aspect ratio is read once here, and anything more than 1000 units from the
            // camera is clipped.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, GraphicsDevice.Viewport.AspectRatio, 1, 1000);
        }
        protected override void UnloadContent()
        {

        }
        protected override void Update(GameTime gameTime)
        {
            keyboardState = Keyboard.GetState();
            if (keyboardState.IsKeyDown(Keys.Escape))
                Exit();

            tank.Update(gameTime,keyboardState);
            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            tank.Draw(world, view, projection);

            base.Draw(gameTime);
        }
    }
}
