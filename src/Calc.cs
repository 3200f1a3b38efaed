/*
 * Turns angles into unit direction vectors: a 2D one from a single angle, and a 3D one from a
 * heading and an elevation, with a flag choosing degrees or radians.
 */
using Microsoft.Xna.Framework;
using System;

namespace Platform_Engine
{
    class Calc
    {
        public static Vector2 dirVec(float direction, bool degrees)
        {
            return new Vector2((float)Math.Cos(degrees ? MathHelper.ToRadians(direction) : direction), (float)Math.Sin(degrees ? MathHelper.ToRadians(direction) : direction));
        }

        /// <summary>
        /// xDir is a heading in the XY plane and zDir an elevation toward +Z. Scaling X and Y by
        /// cos(zDir) keeps the length at 1, e.g. zDir 90° gives (0,0,1).
        /// </summary>
        public static Vector3 dirVec(float xDir, float zDir, bool degrees)
        {
            float xDirU = xDir;
            float zDirU = zDir;
            if (degrees)
            {
                xDirU = MathHelper.ToRadians(xDir);
                zDirU = MathHelper.ToRadians(zDir);
            }


            float z = (float)Math.Sin(zDirU);
            float cosZ = (float)Math.Cos(zDirU);
            float x = cosZ * (float)Math.Cos(xDirU);
            float y = cosZ * (float)Math.Sin(xDirU);


            return new Vector3(x, y, z);
        }
    }
}
