using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{

/// <summary>
/// Defines general information about a picture in a sheet, mainly the position over the Sheet, crop area
/// and file name
/// </summary>
public class TImageProperties: TBaseImageProperties, ICloneable
{
	/// <summary>
	/// Constructs a new empty TImageProperties.
	/// </summary>
	public TImageProperties()
		: base ()
	{
		// Going through the setter makes CropArea an empty, non-null area.
		this.CropArea = null;
	}

	/// <summary>
	/// Creates a new TImageProperties with the given parameters.
	/// </summary>
	/// <param name="aAnchor">The cells that will anchor the image. This will be the position of the topleft corner of the Image.</param>
	/// <param name="aFileName">Image File.</param>
	public TImageProperties(TClientAnchor aAnchor, string aFileName):base()
	{
		// The anchor is cloned so the caller can reuse theirs. A null anchor throws at Clone.
		this.fAnchor = (TClientAnchor)aAnchor.Clone();
		FileName = aFileName;
		this.CropArea = null;
	}

	/// <summary>
	/// Creates a new TImageProperties with the given parameters.
	/// </summary>
	/// <param name="aAnchor">The cells that will anchor the image. This will be the position of the topleft corner of the Image.</param>
	/// <param name="aFileName">Image File.</param>
	/// <param name="aShapeName">The name of the shape that is embedding the image. Used in merging to preserve clicking hyperlinks on the merged results.</param>
	public TImageProperties(TClientAnchor aAnchor, string aFileName, string aShapeName):base()
	{
		this.fAnchor = (TClientAnchor)aAnchor.Clone();
		FileName = aFileName;
		this.fShapeName = aShapeName;
		this.CropArea = null;
	}

	/// <summary>
	/// Creates a new TImageProperties with the given parameters.
	/// </summary>
	/// <param name="aAnchor">The cells that will anchor the image. This will be the position of the topleft corner of the Image.</param>
	/// <param name="aFileName">Image File.</param>
	/// <param name="aShapeName">The name of the shape that is embedding the image. Used in merging to preserve clicking hyperlinks on the merged results.</param>
	/// <param name="aCropArea">The area of the picture to crop.</param>
	public TImageProperties(TClientAnchor aAnchor, string aFileName, string aShapeName, TCropArea aCropArea):base()
	{
		this.fAnchor = (TClientAnchor)aAnchor.Clone();
		FileName = aFileName;
		this.fShapeName = aShapeName;
		this.CropArea = aCropArea;
	}

	/// <summary>
	/// Creates a new TImageProperties with the given parameters.
	/// </summary>
	internal TImageProperties(TClientAnchor aAnchor, string aFileName, string aShapeName, TCropArea aCropArea, long aTransparentColor, int aBrightness, int aContrast, int aGamma, bool DontCopyAnchor)
	{
		// With DontCopyAnchor, both the anchor and the crop area are taken by reference. The
		// caller must not change them afterwards.
		if (DontCopyAnchor)
		{
			this.fAnchor = aAnchor;
			this.SetCropArea(aCropArea);
		}
		else
		{
			this.fAnchor = (TClientAnchor)aAnchor.Clone();
			this.CropArea = aCropArea;
		}
		
		FileName = aFileName;
		this.fShapeName = aShapeName;
		TransparentColor = aTransparentColor;
		Brightness = aBrightness;
		Contrast = aContrast;
		Gamma = aGamma;
	}


	private TClientAnchor fAnchor;

	/// <summary>
	/// The cells that will anchor the image. This will be the position of the topleft corner of the Image.
	/// </summary>
	public TClientAnchor Anchor
	{
		// The getter returns the stored instance, not a copy. Edits through Anchor change this
		// object, which Inc and Dec rely on for their clone.
		get{return (TClientAnchor)fAnchor;}
		// The setter clones the value, so later edits to the passed anchor do not affect this
		// image.
		set{this.fAnchor = (TClientAnchor)value.Clone();}
	}

	private string fShapeName;

	/// <summary>
	/// The name of the shape that is embedding the image. Used in merging to preserve clicking hyperlinks on the merged results.
	/// </summary>
	public string ShapeName
	{
		get{return this.fShapeName;}
		set{this.fShapeName = value;}
	}

	/// <summary>
	/// Returns a copy of this object moved to the right and bottom by one cell.
	/// </summary>
	public TImageProperties Inc()
	{
		// Clone gives its own anchor, so shifting it leaves this object unchanged.
		TImageProperties ip = (TImageProperties) Clone();
		// There is no bounds check. Dec on row or column 0 gives negative values.
		ip.Anchor.Row1+=1;
		ip.Anchor.Col1+=1;
		ip.Anchor.Row2+=1;
		ip.Anchor.Col2+=1;
		return ip;
	}

	/// <summary>
	/// Returns a copy of this object moved to the top and left by one cell.
	/// </summary>
	public TImageProperties Dec()
	{
		TImageProperties ip = (TImageProperties) Clone();
		ip.Anchor.Row1-=1;
		ip.Anchor.Col1-=1;
		ip.Anchor.Row2-=1;
		ip.Anchor.Col2-=1;
		return ip;
	}

	#region ICloneable Members
	/// <summary>
	/// Creates a copy of this object.
	/// </summary>
	public object Clone()
	{
		TImageProperties ip = (TImageProperties) this.MemberwiseClone();
		// MemberwiseClone would share the anchor, so it is cloned separately.
		ip.fAnchor = (TClientAnchor) this.fAnchor.Clone();
		// Assigning through the setter clones the crop area, so the copy does not share it.
		ip.CropArea = CropArea; //Crop Area must be already cloned or the user would be left with a reference to our valued property.
		return ip;
	}

	#endregion
}
}
