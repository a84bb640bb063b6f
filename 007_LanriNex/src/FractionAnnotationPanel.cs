/*
 * Collects the settings for a three-part fraction annotation (numerator, denominator and
 * right-hand text), plus its fraction line, anchor settings and three spacing values, into one
 * MoveZJ3Config, and loads such a config back into the controls. LoadMapData fills the child
 * controls' lists from a map cache. ValidateInput is meant to run before BuildConfig, whose
 * double.Parse calls throw on text that is not a number. ApplyConfig is the field-by-field inverse
 * of BuildConfig.
 */
using System.Windows.Forms;
using TDQQ.s9.ZDTConfig;
using LanriNex;using System.Linq;namespace FractionEditor3
{
    internal partial class FractionAnnotationPanel : UserControl
    {
        public FractionAnnotationPanel()
        {
            InitializeComponent();
        }

        public void LoadMapData(RalvoDor._3输出.导航.MapForm.zdCachOp cache)
        {
            numeratorStyle.PopulateOptionLists(cache);
            denominatorStyle.PopulateOptionLists(cache); 
            rightStyle.PopulateOptionLists(cache); 
            fractionLine.PopulateLists();
            // The anchor panel receives the annotation combo boxes of all three text style
            // controls.
            anchorPanel.RefreshLayers(cache, new ComboBox[] { numeratorStyle.annotationCombo, denominatorStyle.annotationCombo ,rightStyle.annotationCombo});

        }
        public bool ValidateInput()
        {
            // Each check returns at the first failure, so no later control is validated once one
            // fails.
            if (numeratorStyle.ValidateInput() == false) return false;
            if (denominatorStyle.ValidateInput() == false) return false;
            if (rightStyle.ValidateInput() == false) return false;
            if (fractionLine.IsInputValid() == false) return false;
            if (anchorPanel.Validate() == false) return false;
            if (CoreSYS.BoxSelector.con是否为小数(this.NumeratorSpacingBox) == false) return false;
            if (CoreSYS.BoxSelector.con是否为小数(this.DenominatorSpacingBox) == false) return false;
            if (CoreSYS.BoxSelector.con是否为小数(this.RightSpacingBox) == false) return false;

            return true;    

        }
        public MoveZJ3Config BuildConfig()
        {
            MoveZJ3Config config = new MoveZJ3Config();
            config.注记.分子 = numeratorStyle.GetStyleConfig();
            config.注记.分母 = denominatorStyle.GetStyleConfig();
            config.注记.右侧 = rightStyle.GetStyleConfig();
            config.注记.分数线 = fractionLine.GetConfig();
            config.定位 = anchorPanel.BuildConfig();
            // Parsing uses the current culture, as do the ToString calls in ApplyConfig, so a
            // value written there parses back here.
            config.注记.分子间隔 = double.Parse(this.NumeratorSpacingBox.Text);
            config.注记.分母间隔 = double.Parse(this.DenominatorSpacingBox.Text);
            config.注记.右侧间隔 = double.Parse(this.RightSpacingBox.Text);
            return config;

            
        }
        public void ApplyConfig(MoveZJ3Config config)
        {
            numeratorStyle.ApplyStyleConfig(config.注记.分子);
            denominatorStyle.ApplyStyleConfig(config.注记.分母);
            rightStyle.ApplyStyleConfig(config.注记.右侧);
            fractionLine.ApplyConfig(config.注记.分数线);
            anchorPanel.ApplyConfig(config.定位);
            this.NumeratorSpacingBox.Text = config.注记.分子间隔.ToString();
            this.DenominatorSpacingBox.Text = config.注记.分母间隔.ToString();

            RightSpacingBox.Text = config.注记.右侧间隔.ToString();
        }
    }
}
