/*
 * Holds one name/value pair and renders it as name=value without escaping either part.
 */
namespace CoreNet
{
    public class PostDat
    {
        public string name;
        public string value;
        public PostDat(string name, string value)
        {
            this.name = name;
            this.value = value;
     
        }
        public override string ToString()
        {
            return string.Format("{0}={1}", this.name, this.value);
        }
    }
}
