namespace Smaa
{
	/// <summary>Anti-aliasing quality preset.</summary>
	public enum QualityPreset { Low, Medium, High, Ultra, Custom }

	/// <summary>Implementation of different edge detection methods.</summary>
	public enum EdgeDetectionMethod { Luma = 1, Color, Depth }

	/// <summary>Control over HDR, used to enable/disable decoding and encoding in gamma space pipeline (is does nothing inin linear space pipeline).</summary>
	public enum HDRMode { Auto, On, Off }

	/// <summary>Visualization of each pass in anit-aliasing.</summary>
	public enum DebugPass { Off, Edges, Weights }
}
