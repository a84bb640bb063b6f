/*
 * Holds one layer name and a 生效条件 string that decides where the layer applies: "从小到大" turns off
 * the internal side, "从大到小" turns off the external side, and any other value, null included,
 * leaves both on.
 */
namespace RalvoDor._3输出.导航.MapForm.Conf
{
    public class ZoomDat
    {
        //必备属性
        public string layer;

        //可变属性
        public string 生效条件;


        /// <summary>
        /// Returns false, meaning keep, only for the condition that matches the given side or for
        /// "Acad后台任务"; for example, is内部 true with "从小到大" returns true.
        /// </summary>
        public bool isDel(bool is内部)
        {
            if (is内部)
            {
                if (生效条件 == "从大到小")
                {
                    return false;
                }
            }
            else
            {
                if (生效条件 == "从小到大")
                {
                    return false;
                }
            }

            if (生效条件 == "Acad后台任务")
            {
                return false;
            }

            return true;
        }

        public bool is内部是否生效()
        {
            if (生效条件 == "从小到大")
            {
                return false;
            }
            return true;
        }

        public bool is外部是否生效()
        {
            if (生效条件 == "从大到小")
            {
                return false;
            }
            return true;
        }
    }
}
