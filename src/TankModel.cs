/*
 * Holds the pose of a three-part tank and turns keyboard input into movement and rotation. Update
 * moves the position and three angles by fixed steps per call, clamps the turret and barrel, and
 * then chains each part's matrix onto its parent's. Update must therefore run before Draw for the
 * parts to show that frame's pose. Draw renders body, turret and barrel with those matrices and
 * one shared texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TankGame 
{
    public class TankModel
    {
        //模型们们们们们们们们
        Model tankBody;
        Model tankTurret;
        Model tankBarrel;
        Texture2D tankTexture;
        //矩阵们们们们们们们
        Matrix tankBodyTransform;
        Matrix tankTurretTransform;
        Matrix tankBarrelTransform;
        /// <summary>
        /// The position and the three angles persist across calls and accumulate, and the body yaw
        /// is never clamped.
        /// </summary>
        Vector3 Position;
        //设置偏航和俯仰们们们们们们们
        float tankBodyYaw;
        float tankTurretYaw;
        float tankBarrelPitch;

        public TankModel(Model body,Model turret,Model barrel,Texture2D texture)
        {
            tankBody = body;
            tankTurret = turret;
            tankBarrel = barrel;
            tankTexture = texture;
            tankBodyTransform = Matrix.Identity;
            tankTurretTransform = Matrix.Identity;
            tankBarrelTransform = Matrix.Identity;
            tankBodyYaw = 0;
            tankTurretYaw = 0;
            tankBarrelPitch = 0;
            Position = Vector3.Zero;
        }

        public void Update(GameTime gameTime,KeyboardState keyboardState)
        {
            // Moves 2 units per call along the body's rotated Right axis, whatever the elapsed
            // time, and Up wins when both keys are held. At yaw 0 this adds (2,0,0); at yaw 90
            // degrees it adds (0,0,-2).
            if (keyboardState.IsKeyDown(Keys.Up))
                Position += Matrix.CreateFromAxisAngle(Vector3.Up, tankBodyYaw).Right * 2;
            else
                if (keyboardState.IsKeyDown(Keys.Down))
                    Position -= Matrix.CreateFromAxisAngle(Vector3.Up, tankBodyYaw).Right * 2; 

            if (keyboardState.IsKeyDown(Keys.Left))
                tankBodyYaw += MathHelper.ToRadians(0.2f);
            else
                if (keyboardState.IsKeyDown(Keys.Right))
                    tankBodyYaw -= MathHelper.ToRadians(0.2f); 

            if (keyboardState.IsKeyDown(Keys.PageUp))
                tankTurretYaw += MathHelper.ToRadians(0.5f);
            else
                if (keyboardState.IsKeyDown(Keys.PageDown))
                    tankTurretYaw -= MathHelper.ToRadians(0.5f); 

            if (keyboardState.IsKeyDown(Keys.Home))
                tankBarrelPitch += MathHelper.ToRadians(0.5f);
            else
                if (keyboardState.IsKeyDown(Keys.End))
                    tankBarrelPitch -= MathHelper.ToRadians(0.5f); 

            // Clamping runs after the step, so a turret at 89.8 degrees plus 0.5 becomes 90.3 and
            // is cut back to 90.
            if (tankTurretYaw > MathHelper.ToRadians(90.0f))
                tankTurretYaw = MathHelper.ToRadians(90.0f);
            else
                if (tankTurretYaw < MathHelper.ToRadians(-90.0f))
                    tankTurretYaw = MathHelper.ToRadians(-90.0f);

            if (tankBarrelPitch > MathHelper.ToRadians(3.0f))
                tankBarrelPitch = MathHelper.ToRadians(3.0f);
            else
                if (tankBarrelPitch < MathHelper.ToRadians(-3.0f))
                    tankBarrelPitch = MathHelper.ToRadians(-3.0f);

            // In row-vector order each part's own rotation applies first and its parent's matrix
            // after, so the turret turns relative to the body and the barrel pitches about Z
            // relative to the turret.
            tankBodyTransform = Matrix.CreateRotationY(tankBodyYaw) * Matrix.CreateTranslation(Position);
            tankTurretTransform = Matrix.CreateRotationY(tankTurretYaw) * tankBodyTransform;
            tankBarrelTransform = Matrix.CreateRotationZ(tankBarrelPitch) * tankTurretTransform; 

        }
        public void Draw(Matrix world,Matrix view,Matrix projection)
        {
            // The scene world multiplies on the left, so it acts before each part's own transform.
            DrawModel(tankBody, tankTexture, world*tankBodyTransform, view, projection);
            DrawModel(tankTurret, tankTexture, world * tankTurretTransform, view, projection);
            DrawModel(tankBarrel, tankTexture, world * tankBarrelTransform, view, projection);
        }

        void DrawModel(Model m,Texture2D tex,Matrix world,Matrix view,Matrix projection)
        {
            Matrix[] matAbs = new Matrix[m.Bones.Count];
            //求变换矩阵组
            m.CopyAbsoluteBoneTransformsTo(matAbs);

            foreach(ModelMesh mesh in m.Meshes)
            {
                // Each effect is cast to BasicEffect, so a model using another effect type throws
                // here; lighting and the shared texture are reset on every draw.
                foreach (BasicEffect e in mesh.Effects)
                {
                    e.EnableDefaultLighting();
                    e.Texture = tex;
                    e.TextureEnabled = true;

                    e.View = view;
                    e.Projection = projection;
                    // The bone's absolute matrix places the mesh inside its model before the part
                    // matrix places the model in the scene.
                    e.World = matAbs[mesh.ParentBone.Index] * world;
                }

                mesh.Draw();
            }
        }
    }
}
