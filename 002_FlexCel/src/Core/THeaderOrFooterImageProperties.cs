using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// Defines general information about a picture position, mainly the position, crop area and file name
/// </summary>
public class THeaderOrFooterImageProperties: TBaseImageProperties, ICloneable
{
    /// <summary>
    /// Contructs a new empty THeaderOrFooterImageProperties.
    /// </summary>
    public THeaderOrFooterImageProperties()
        : base ()
    {
        // The setter turns null into an empty crop area.
        this.CropArea = null;
    }

    /// <summary>
    /// Creates a new THeaderOrFooterImageProperties with the given parameters.
    /// </summary>
    /// <param name="aAnchor">The position mark where the image will be placed.</param>
    /// <param name="aFileName">Image File.</param>
    /// <param name="aCropArea">Cropping information for the picture. It is specified in percentage.</param>
    public THeaderOrFooterImageProperties(THeaderOrFooterAnchor aAnchor, string aFileName, TCropArea aCropArea):base()
    {
        // The anchor is cloned. A null anchor throws at Clone.
        this.fAnchor = (THeaderOrFooterAnchor)aAnchor.Clone();
        FileName = aFileName;
        // The crop area is cloned through the setter, and null becomes an empty area.
        this.CropArea = aCropArea;
    }

	/// <summary>
	/// Creates a new THeaderOrFooterImageProperties with the given parameters.
	/// </summary>
	internal THeaderOrFooterImageProperties(THeaderOrFooterAnchor aAnchor, string aFileName, TCropArea aCropArea, long aTransparentColor, int aBrightness, int aContrast, int aGamma, bool DontCopyAnchor)
	{
		// With DontCopyAnchor, the anchor and crop area are kept by reference and owned from now
		// on.
		if (DontCopyAnchor)
		{
			this.fAnchor = aAnchor;
			this.SetCropArea(aCropArea);
		}
		else
		{
			this.fAnchor = (THeaderOrFooterAnchor)aAnchor.Clone();
			this.CropArea = aCropArea;
		}
		FileName = aFileName;
		TransparentColor = aTransparentColor;
		Brightness = aBrightness;
		Contrast = aContrast;
		Gamma = aGamma;
	}

    private THeaderOrFooterAnchor fAnchor;

    /// <summary>
    /// The position mark where the image will be placed.
    /// </summary>
    public THeaderOrFooterAnchor Anchor
    {
        // The getter returns the stored anchor itself, not a copy.
        get{return (THeaderOrFooterAnchor)fAnchor;}
        set{this.fAnchor = (THeaderOrFooterAnchor)value.Clone();}
    }

    #region ICloneable Members ///<exclude/>

    /// <exclude/>
    public object Clone()
    {
        THeaderOrFooterImageProperties ip = (THeaderOrFooterImageProperties)this.MemberwiseClone();
        // The anchor is cloned again so the copy does not share it with this object.
        ip.fAnchor = (THeaderOrFooterAnchor)this.fAnchor.Clone();
        // The setter clones, which breaks the reference that MemberwiseClone copied.
        ip.CropArea = CropArea; //Clone crop area or user will be left with a reference to our valuable property.
        return ip;
	}

	#endregion
}
}
