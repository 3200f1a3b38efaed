/*
 * A static 3D camera with Z up, aimed by a heading xRot and an elevation zRot in degrees. Update
 * rebuilds the view matrix to look along Calc.dirVec from position, and a 45° perspective with
 * near plane 1 and far plane 5000. Setting lookAt turns a target point back into the two angles.
 */
using Microsoft.Xna.Framework;
using System;

namespace Platform_Engine
{
    class View3d
    {

        public static Matrix viewMatrix;
        public static Matrix projMatrix;
        public static Matrix worldMatrix;

        public static float zRot = 0;
        public static float xRot = 0;

        public static Vector3 position;

        public static void Initialize()
        {
            worldMatrix = Matrix.Identity;
        }

        public static void Update()
        {
            Vector3 cameraUp = new Vector3(0, 0, 1);

            viewMatrix = Matrix.CreateLookAt(position, lookAt, cameraUp);

            // Aspect ratio comes from the current viewport, so Update must run after the graphics
            // device is set in Globals.
            projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Globals.graphics.Viewport.AspectRatio, 1.0f, 5000.0f);        
        }
       
        public static Vector3 lookAt { 
            get {

                // The target lies 30 units ahead. Only its direction matters to CreateLookAt.
                return ( position + 30 * Calc.dirVec(xRot,zRot,true));     
            } 
            set {
                // Elevation is taken over the new target's ground distance.
                float distance = Vector2.Distance(new Vector2(value.X,value.Y), new Vector2(position.X,position.Y));

                // Elevation is measured against the horizontal distance, so a target straight
                // overhead gives 90°.
                zRot = MathHelper.ToDegrees((float)Math.Atan2(value.Z - position.Z, distance));
                xRot = MathHelper.ToDegrees((float)Math.Atan2(value.Y - position.Y, value.X - position.X));
            }
        }
    }
}
