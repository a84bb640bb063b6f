/*
 * RePar data plus its start offset sp in the split text; ToString prints offset, text and
 * replacement.
 */
namespace Sky.Script
{
    /// <summary>
    /// 段落替换数据
    /// </summary>
    public class ReDat : RePar
    {
        /// <summary>
        /// 偏移量
        /// </summary>
        public int sp;
        public override string ToString()
        {
            return string.Format("{0}  参数:{1}   {2}",sp,this.txt,this.newTxt);
        }
    }
}
