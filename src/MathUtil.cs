/*
 * Static geometry helpers for a Unity scene: screen visibility of world points, XZ-plane distances
 * and random points, degree and radian conversion, and headings. GetRadian, GetDir and
 * GetQuaternion share one convention, radians counted from +X toward +Z, so values can be passed
 * between them. The nested Bezier class moves a point on a quadratic curve toward an end that may
 * change every frame.
 */
using UnityEngine;

public class MathUtil
{
    public const float PI = Mathf.PI;
    public const int MAX_ANGLE = 360;
    public const int MIN_ANGLE = 0;
    //180度
    public const int HALF_CIRCLE_ANGLE = 180;
    //Double比较的精度
    const double DOUBLE_DELTA = 0.000001;
    //判断屏幕内外
    public static bool isWorldPosOutScreen(Vector3 pos)
    {
        // Uses Camera.main. Only x and y of the screen point are compared, and the screen edges
        // count as inside.
        Vector3 sPos = Camera.main.WorldToScreenPoint(pos);
        if (sPos.x >= 0 && sPos.x <= Screen.width && sPos.y >= 0 && sPos.y <= Screen.height)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取两个对象在XZ平面上的距离
    /// </summary>
    public static float GetObjectDisXZ(Vector3 srcVec, Vector3 targetVec)
    {
        return Vector3.Distance(new Vector3(srcVec.x, 0, srcVec.z), new Vector3(targetVec.x, 0, targetVec.z));
    }

    public static bool CheckDisMeet(Vector3 srcVec, Vector3 targetVec, float dis)
    {
        if (GetObjectDisXZ(srcVec, targetVec) <= dis)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取XZ坐标在半径Radius范围内的任意点，Y为0
    /// </summary>
    public static Vector3 GetRangeRandomPos(Vector3 srcPos, float Radius, bool isFixed = true)
    {
        // X and Z are each drawn independently within Radius of srcPos, and srcPos.y is discarded.
        float x = UnityEngine.Random.Range(srcPos.x - Radius, srcPos.x + Radius);
        float z = UnityEngine.Random.Range(srcPos.z - Radius, srcPos.z + Radius);
        Vector3 reslut = new Vector3(x, 0, z);
        return reslut;
    }

    /// <summary>
    /// 贝塞尔曲线
    /// </summary>
    public class Bezier
    {
        /// <summary>
        /// The start and the random sideways control point are fixed here, while the end is
        /// supplied on each update.
        /// </summary>
        private Vector3 bezStartPosition;
        private Vector3 bezMidPosition;
        private float bezTime;

        /// <summary>
        /// 贝塞尔运动中节点是否存在
        /// </summary>
        public bool isAlive;
        //是否使用缓动
        public bool useSmooth = true;
        //贝塞尔运动速度
        public float speed = 0.5f;

        /// <summary>
        /// 初试化，设置一个开始点和一个结束点，之后节点会随机生成
        /// </summary>
        public Bezier(Vector3 startPosition, Vector3 endPosition)
        {
            bezStartPosition = startPosition;
            Vector3 directon = endPosition - startPosition;
            directon = Vector3.Cross(directon, Vector3.up);
            // The int overload of Random.Range excludes its upper bound, so this yields -1 or 0,
            // and 0 becomes 1, which picks either side of the path.
            int sign = UnityEngine.Random.Range(-1, 1);
            if (sign == 0) sign = 1;
            directon *= sign;

            // The control point sits 2 units sideways from the start, perpendicular to
            // start-to-end in the horizontal plane. If start and end differ only in Y, the cross
            // product is zero and the control point equals the start.
            bezMidPosition = startPosition + directon.normalized * 2;
            bezTime = 0;

            isAlive = true;
        }

        /// <summary>
        /// 更新贝塞尔曲线中物体的位置
        /// </summary>
        /// <param name="endPos">物体结束的位置,会随着物体的运动而不断改变，不写死为了改变末端的位置</param>
        public Vector3 UpdatePos(Vector3 endPos)
        {
            // Progress is based on frame time: with speed 0.5 the curve takes about 2 seconds.
            // Once progress passes 1, the node is marked dead and the target itself is returned.
            bezTime += Time.deltaTime * speed;
            if (bezTime > 1)
            {
                isAlive = false;
                return endPos;
            }

            float time = 0;
            if (useSmooth)
            {
                // SmoothStep eases progress in and out, e.g. a raw 0.25 becomes 0.15625 while 0.5
                // stays 0.5.
                time = Mathf.SmoothStep(0, 1, bezTime);
            }
            else
            {
                time = bezTime;
            }

            return BezierPos(bezStartPosition, bezMidPosition, endPos, time);
        }

        /// <summary>
        /// 计算出贝塞尔曲线上点的位置
        /// </summary>
        /// <param name="startPoint">起点</param>
        /// <param name="midPoint">中间点</param>
        /// <param name="endPoint">终点</param>
        /// <param name="time">所用时间</param>
        Vector3 BezierPos(Vector3 startPoint, Vector3 midPoint, Vector3 endPoint, float time)
        {
            // Quadratic Bezier, (1-t)²·start + 2t(1-t)·mid + t²·end. At t 0.5 the weights are
            // 0.25, 0.5 and 0.25.
            float rest = 1 - time;
            float timeSquared = Mathf.Pow(time, 2);
            float restSquared = Mathf.Pow(rest, 2);

            Vector3 point = startPoint * restSquared;
            point += 2 * midPoint * time * rest;
            point += endPoint * timeSquared;

            return point;
        }
    }

    /// <summary>
    /// 角度转弧度
    /// </summary>
    public static float AngleToRadian(float angle)
    {
        return angle * PI / HALF_CIRCLE_ANGLE;
    }
    /// <summary>
    /// 弧度转角度【只能正的角度】
    /// </summary>
    public static float RadianToAngle(float radian)
    {
        //1弧度等于57.2957度
        return (radian / PI) * HALF_CIRCLE_ANGLE;
    }

    /// <summary>
    /// 根据坐标获取弧度
    /// </summary>
    public static float GetRadian(float x, float z)
    {
        float radian = Vector3.Angle(new Vector3(x, 0, z), Vector3.right);
        // Vector3.Angle gives an unsigned 0 to 180 degrees from +X. Every branch of this test
        // needs z below zero beyond the DOUBLE_DELTA tolerance, and then the angle becomes 360
        // minus itself, e.g. (0,-1) gives 90, then 270 degrees, 3π/2. A zero vector gives 0.
        if ((GreaterThan(0, x) && GreaterThan(0, z)) || (GreaterThan(x, 0) && GreaterThan(0, z)) || (GreaterThan(0, z) && EqualDouble(x, 0)))
        {
            radian = (MAX_ANGLE - radian) * Mathf.PI / HALF_CIRCLE_ANGLE;
        }
        else
        {
            radian = radian * Mathf.PI / HALF_CIRCLE_ANGLE;
        }
        return radian;
    }
    /// <summary>
    /// 根据角度计算Unity 3D的弧度
    /// </summary>
    public static float GetRadianBy(float angle)
    {
        // Converts an angle where 0 means +Z and 90 means +X into the +X-toward-+Z radians GetDir
        // takes. Up to 90 gives 90 minus angle, and the three later branches all give 450 minus
        // angle, e.g. 180 gives 270 degrees. Above 360 gives 0.
        if (angle <= 90f)
        {
            return (90f - angle) * Mathf.PI / HALF_CIRCLE_ANGLE;
        }
        else if (angle <= 180)
        {
            return (360f - (angle - 90f)) * Mathf.PI / HALF_CIRCLE_ANGLE;
        }
        else if (angle <= 270f)
        {
            return (360f - (angle - 90f)) * Mathf.PI / HALF_CIRCLE_ANGLE;
        }
        else if (angle <= 360f)
        {
            return (360f - (angle - 90f)) * Mathf.PI / HALF_CIRCLE_ANGLE;
        }
        return 0;
    }
    /// <summary>
    /// 通过弧度获得方向【弧度相反】
    /// 3D……
    /// </summary>
    public static Vector3 GetDir(float radian)
    {
        // Above π one full turn is subtracted. The Euler Y angle is negated because Unity's
        // positive Y rotation turns +X toward -Z, so π/2 yields (0,0,1).
        if (radian > System.Math.PI)
        {
            radian -= 2 * (float)System.Math.PI;
        }
        Quaternion quaternion = Quaternion.Euler(0, -(radian * HALF_CIRCLE_ANGLE) / Mathf.PI, 0);
        return quaternion * Vector3.right;
    }

    /// <summary>
    /// 通过弧度获得方向【弧度相反】
    /// 3D……
    /// </summary>
    public static Quaternion GetQuaternion(float radian)
    {
        if (radian > System.Math.PI)
        {
            radian -= 2 * (float)System.Math.PI;
        }
        return Quaternion.Euler(0, -(radian * HALF_CIRCLE_ANGLE) / Mathf.PI, 0);
    }

    /// <summary>
    /// 比较两个数字的大小【double类型】
    /// false:value1小于等于value2
    /// true:value1大于value2
    /// </summary>
    /// <param name="value1">数字A</param>
    /// <param name="value2">数字B</param>
    /// <returns>bool</returns>
    public static bool GreaterThan(double value1, double value2)
    {
        return value1 > value2 && !EqualDouble(value1, value2);
    }

    /// <summary>
    /// 比较两个double值是否相等
    /// true:相等 false：不等
    /// </summary>
    public static bool EqualDouble(double value1, double value2)
    {
        // The difference is cast to float before it is compared with the 1e-6 tolerance.
        return value1 == value2 || Mathf.Abs((float)(value1 - value2)) < DOUBLE_DELTA;
    }
}
