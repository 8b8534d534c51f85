namespace GoogleMobileAds.Api
{
	/// <summary>
	///  This specifies the banner and smart banner position on screen.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Values follow declaration order, Top = 0 through BottomRight = 5. Reordering changes
		/// them.
		/// </summary>
		Top,      // Favors the top, horizontally centered on the screen.
		Bottom,   // Favors the bottom, horizontally centered on the screen.
		TopLeft,  // Favors the top left
		TopRight, // Favors the top right
		BottomLeft,// Favors the bottom left
		BottomRight// Favors the bottom right
	};


	public enum Gender 
	{
		Unknown, // Gender is unknown.
		Male,    // Gender is male.
		Female   // Gender is female.
	};
}
