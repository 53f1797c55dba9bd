// Engine stand-in: Matrix4x4 (row r, column c is m<r><c>).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };
        public void SetRow(int r, Vector4 v)
        {
            switch (r)
            {
                case 0: m00 = v.x; m01 = v.y; m02 = v.z; m03 = v.w; break;
                case 1: m10 = v.x; m11 = v.y; m12 = v.z; m13 = v.w; break;
                case 2: m20 = v.x; m21 = v.y; m22 = v.z; m23 = v.w; break;
                // Any index but 0, 1 or 2 writes row 3, where Unity throws
                // IndexOutOfRangeException outside 0 to 3.
                default: m30 = v.x; m31 = v.y; m32 = v.z; m33 = v.w; break;
            }
        }
        internal static Matrix4x4 Rotate(Quaternion q)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            return new Matrix4x4
            {
                m00 = 1 - 2 * (y * y + z * z), m01 = 2 * (x * y - w * z), m02 = 2 * (x * z + w * y),
                m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x),
                m20 = 2 * (x * z - w * y), m21 = 2 * (y * z + w * x), m22 = 1 - 2 * (x * x + y * y), m33 = 1
            };
        }
    }
}
