using System;

namespace LanveRix.Raster
{
    /// <summary>
    /// 级别信息类 信息类包含级别名称、范围、影像提供者、影像分辨率、影像路径、影像描述；高程模型提供者、高程模型分辨率、高程模型路径、高程模型描述。
    /// 可以序列化、由格式化类解析json表达式获得。
    /// </summary>
    [Serializable]
    public class DataLevel
    {
        /// <summary>
        /// Plain public fields with a parameterless default constructor, so the json formatter can
        /// fill them by name; every field stays null or zero when absent from the input.
        /// </summary>
        public string name;  //级别名

        /// <summary>
        /// lat1/lon1 and lat2/lon2 are two opposite corners of the level's extent; nothing here
        /// enforces which corner is larger.
        /// </summary>
        public double lat1;  //级别范围
        public double lon1;

        public double lat2;
        public double lon2;

        public string domName;       //影像相关信息
        public string domProducers;  //影像提供者
        public string domTime; //影像时间
        public string domRemarks;  //影像注记信息

        public string demName;  //高程模型名称
        public string demProducers; //高程模型提供者
        public string demTime;       // 高程模型时间
        public string demRemarks; //高程模型注记


}
}
