namespace Dranefen.Visions
{
	/// <summary>
	/// Application panel ID.
	/// </summary>
	public enum ApplicationPanels
	{
		/// <summary>
		/// Showroom panel.
		/// </summary>
		Showroom,
		/// <summary>
		/// Editor panel.
		/// </summary>
		Editor,
		/// <summary>
		/// Sharing panel.
		/// </summary>
		Sharing,
		/// <summary>
		/// SiteBuilder panel.
		/// </summary>
		SiteBuilder
	}
}
