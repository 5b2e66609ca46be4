using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Components that own their own <see cref="tk2dSpriteCollectionData"/> may implement this.
	/// tk2dSpriteCollectionBuilder will ensure that all building scripts are updated if the
	/// underlying sprite collection changes.
	/// </summary>
	public interface ISpriteCollectionForceBuild {
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}

/// <summary>
/// Flags stored in the upper bits of a tile id.
/// </summary>
[System.Flags]
public enum tk2dTileFlags {
	/// <summary>
	/// Each flag is one bit of the top byte, so flags combine with OR and never touch the low 24
	/// bits.
	/// </summary>
	None = 0x00000000,
	FlipX = 0x01000000,
	FlipY = 0x02000000,
	Rot90 = 0x04000000,
}
