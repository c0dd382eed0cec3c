using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// This class defines a base class for all Image properties.
/// </summary>
public abstract class TBaseImageProperties
{
    private string fFileName;

    ///<summary>The image file.</summary>
    public string FileName
    {
    	get{return fFileName;}
        set{fFileName = value;}
    }


    /// <summary>
    /// The public setter never leaves this null. A null value is replaced by an empty crop area.
    /// </summary>
    TCropArea fCropArea;
    /// <summary>
    /// Cropping area for cutting the picture.
    /// </summary>
    public TCropArea CropArea
    {
    	get{return fCropArea;}
        set
        {
            // Null becomes a new empty crop area, so readers of CropArea never get null after a
            // set.
            if (value == null)
            {
                fCropArea = new TCropArea();
                return;
            }

            // The value is cloned so the caller's object and this one never share state.
            fCropArea = (TCropArea)value.Clone();
        }
    }

    /// <summary>
    /// Stores the reference without cloning. The caller gives up the object to this instance. Null
    /// still becomes an empty crop area.
    /// </summary>
    internal void SetCropArea(TCropArea aCropArea)
    {
        if (aCropArea == null)
        {
            fCropArea = new TCropArea();
            return;
        }
        fCropArea = aCropArea;
    }

    /// <summary>
    /// -1 matches FlxConsts.NoTransparentColor and means no transparent colour.
    /// </summary>
    private long fTransparentColor = -1;
    ///<summary>It indicates that one of the colors within image is to be interpreted as transparent. The format is &lt;a value&gt;&lt;r&gt;&lt;g&gt;&lt;b&gt; where &lt;a value&gt; is specified in the upper two bytes, &lt;r&gt; is red byte, &lt;g&gt; is green byte, &lt;b&gt; is blue byte. The lower byte will be ignored. If value is -1, transparent color is not specified.</summary>
    public long TransparentColor
    {
    	get{return this.fTransparentColor;}
    	set{this.fTransparentColor = value;}
    }

    /// <summary>
    /// The defaults come from FlxConsts. Contrast is 65536 and brightness and gamma are 0.
    /// </summary>
    private int fContrast = FlxConsts.DefaultContrast;
    ///<summary>Specifies contrast of the image. FixedTo65535 format. 1.0 represents full strength, .75 represents three quarter strength, and .25 represents one quarter strength. Nx65535 where N&lt;=0 gives darker image while Nx65535 where N&gt;=0 gives more brighter image</summary>
    public int Contrast
    {
    	get{return this.fContrast;}
    	set{this.fContrast = value;}
    }

    private int fBrightness = FlxConsts.DefaultBrightness;
    ///<summary>Specifies brightness of the image. FixedTo65535 format. 1.0 represents full strength, .75 represents three quarter strength, and .25 represents one quarter strength. Nx65535 where N&lt;=0 gives darker image while Nx65535 where N&gt;=0 gives more brighter image</summary>
    public int Brightness
    {
    	get{return this.fBrightness;}
    	set{this.fBrightness = value;}
    }

    private int fGamma = FlxConsts.DefaultGamma;
    ///<summary>Specifies gamma of the image. FixedTo65535 format. 1.0 represents full strength, .75 represents three quarter strength, and .25 represents one quarter strength. Nx65535 where N&lt;=0 gives darker image while Nx65535 where N&gt;=0 gives more brighter image</summary>
    public int Gamma
    {
    	get{return this.fGamma;}
    	set{this.fGamma = value;}
    }

    /// <summary>
    /// ImageProperties base constructor.
    /// </summary>
    protected TBaseImageProperties()
    {
    }
}
}
