/*
 * Plain settings holder for two cropping modes, an outer polyline boundary and an irregular trim,
 * both disabled by default.
 */
namespace RalvoDor._3输出.导航.MapForm.Conf
{
    public class CuttingConifg
    {

        //******外裁线*******
        public bool 启用外圈线裁剪 = false;

        public string 外圈多段线图层 = "";

        public string 外圈线关联字段 = "";

        //******外裁线*******





        //*******不规则裁线********
        public bool 启用不规则裁剪 = false;
        //不满幅距离
        public double 不满幅距离 = 10;

        /// <summary>
        /// Unit is stored as text and defaults to centimetres, the unit paired with the 10 set in
        /// 不满幅距离 above.
        /// </summary>
        public string 距离单位 = "厘米";

        //主图关联字段
        public string 主图形关联字段 = "";

        //外延方式  X坐标方向/Y坐标方向
        public string 外延方式 = "X坐标方向";

        public double 邻图最大裁剪距离 = 2;
        //*******不规则裁线********






    }



}
