/*
 * Defines integer codes for eight screen directions plus two left/right modes, and maps 2D vectors
 * onto them. GetDirByVector2 picks one of the eight directions, with positive y meaning Top.
 * GetAngleByVector2 and Angle_180 give signed angles in degrees.
 */
using UnityEngine;

namespace com.u3d.bases.consts
{
    public class Directions 
    {
        public const int Top = 1;
        public const int Right = 2;
        public const int Down = 3;
        public const int Left = 4;
        public const int TopRight = 5;
        public const int TopLeft = 6;
        public const int DownRight = 7;
        public const int DownLeft = 8;

        /** 左右随机*/
        public const int LeftRightRand = 100;
        /** 左右不变*/
        public const int LeftRihgtNone = 101;

        /// <summary>
        /// Sorts by the slope y/x. A slope above 5 is about 78.7° from horizontal, and a slope
        /// above 0.5 is about 26.6°. For example, (1,1) has slope 1 and gives TopRight, and (2,-1)
        /// has slope -0.5 and gives DownRight. A zero vector returns 0.
        /// </summary>
        public static int GetDirByVector2(Vector2 pos)
        {
            int dir = 0;
            pos = pos.normalized;
            if (pos.x > 0)
            {
                float tanDir = pos.y/pos.x;
                if (tanDir > 5)
                {
                    dir = Top;
                }
                else if (tanDir > 0.5f)
                {
                    dir = TopRight;
                }
                else if (tanDir > -0.5f)
                {
                    dir = Right;
                }
                else if (tanDir > -5)
                {
                    dir = DownRight;
                }
                else
                {
                    dir = Down;
                }
            }
            else if (pos.x < 0)
            {
                // When x is negative the slope's sign flips, so the comparisons are mirrored.
                // (-1,1) has slope -1 and gives TopLeft, and (-1,-1) has slope 1 and gives
                // DownLeft.
                float tanDir = pos.y / pos.x;
                if (tanDir < -5)
                {
                    dir = Top;
                }
                else if (tanDir < -0.5f)
                {
                    dir = TopLeft;
                }
                else if (tanDir < 0.5f)
                {
                    dir = Left;
                }
                else if (tanDir < 5)
                {
                    dir = DownLeft;
                }
                else
                {
                    dir = Down;
                }
            }
            else if (pos.y > 0)
            {
                dir = Top;
            }
            else if (pos.y < 0)
            {
                dir = Down;
            }
            return dir;
        }


        /// <summary>
        /// Signed angle from pos to up, shifted by 45. (1,0) gives 90-45=45, and (-1,0) gives
        /// -90-45=-135, so results range from -225 to 135.
        /// </summary>
        public static float GetAngleByVector2(Vector2 pos)
        {
            float ageAngle = Angle_180(pos, Vector2.up);
            
            return ageAngle - 45;
        }


        /// <summary>
        /// The sign comes from the z of the cross product: positive when to is counterclockwise
        /// from from. If the cross's z is not above 0, the result is negative, so opposite vectors
        /// such as (0,-1) to up give -180.
        /// </summary>
        public static float Angle_180(Vector2 from, Vector2 to)
        {
            Vector3 v3From = new Vector3(from.x, from.y, 0f);
            Vector3 v3To = new Vector3(to.x, to.y, 0f);

            Vector3 v3Cross = Vector3.Cross(v3From, v3To);
            if (v3Cross.z > 0)
            {
                return Vector2.Angle(from, to);
            }
            return -Vector2.Angle(from, to);
        }
    }
}
