// Replacement written for this project: the Xft enums the affectors use.
namespace Xft
{
	public enum AFFECTORTYPE
	{
		AirFieldAffector,
		BombAffector,
		ColorAffector,
		GravityAffector,
		JetAffector,
		TurbulenceAffector,
		VortexAffector
	}

	public enum MAGTYPE
	{
		Fix,
		Curve
	}

	public enum BOMBTYPE
	{
		Spherical,
		Planar,
		Cylindrical
	}

	public enum BOMBDECAYTYPE
	{
		Once,
		Linear,
		Exponential
	}

	public enum COLOR_GRADUAL_TYPE
	{
		ONCE,
		LOOP,
		PINGPONG
	}

	public enum GAFTTYPE
	{
		Earth,
		Moon,
		Special
	}
}
