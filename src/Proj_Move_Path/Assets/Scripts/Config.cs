/*
 * Shared enums for circle styles, panel sounds and pen kinds, numbered implicitly from zero.
 */
using System;
using UnityEngine;




public enum CircleTpye
{
    Ring,
    Round
}

public enum PanelSoundName
{
    Out,
    In,
    Success,
    Fail,
    TargetIn,
    TargetOut
}

 public enum PenType{
		
		Single,
		Tran,
		Double,
		Light,
		Easer,
		Lerp,
		Color,
		Color2,		
		Single2,
		Pic,
    }
