/*
 * Finds, by repeatedly halving an interval, an input where a supplied function reaches a target
 * value within a tolerance; a private constructor leaves only the static method usable.
 */
using System;

namespace DrawInvolute
{
    class BiSection
    {
        private BiSection()
        {

        }
        /// <summary>
        /// 二路细分求解
        /// </summary>
        /// <param name="Metode">输入值域函数</param>
        /// <param name="low">定义域下限</param>
        /// <param name="high">定义域上限</param>
        /// <param name="expectedMetodeResult">期望的函数值</param>
        /// <param name="epsilon">最大误差值</param>
        /// <returns>自变量值</returns>
        public static double BisectionMinima(Func<double, double> Metode,
        double low, double high, double expectedMetodeResult, double epsilon)
        {
            double root = 0;
            double y = 0;
            int j = 0;
            root = (low + high) / 2.0;
            y = Metode(root);
            while (Math.Abs(y - expectedMetodeResult) > epsilon)
            {
                // At most 20 halvings run, then the current midpoint is returned even if it misses
                // the tolerance.
                if (++j > 20) break;
                // Assumes the function rises across the interval. For example, with x→x on [0,8]
                // targeting 3, the midpoint 4 lowers high, 2 raises low, and 3 stops the loop.
                if (y < expectedMetodeResult)
                {
                    low = root;
                }
                else
                {
                    high = root;
                }
                root = (low + high) / 2.0;
                y = Metode(root);
            }
            return root;
        }
    }
}
