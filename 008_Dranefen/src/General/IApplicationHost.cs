/*
 * Declares what a host offers its panels: a basket of image filenames that can be read, added to,
 * pruned, reordered or cleared, with counts and change events, plus the active panel, an
 * extra-details area and the preferences panel.
 */
using System;

namespace Dranefen.General
{
	public interface IApplicationHost
	{
		event EventHandler<ApplicationPanelEventArgs> ActivePanelChanged;
		event EventHandler BasketChanged;
		string CurrentBasketFile
		{
			get;
		}
		int BasketImagesCount
		{
			get;
		}
		int BasketSelectionCount
		{
			get;
		}

		string[] GetFilenamesFromBasket();
		string[] GetSelectedFilenamesFromBasket();
		void UpdateBasketFile(string filename);
		bool AddImageToBasket(string path);
		void RemoveCurrentImageFromBasket();
		void RemoveSelectionFromBasket();
		void RepositionBasketImages();
		void ClearBasket();
		void UpdateExtraDetails(string caption, string content);
		void UpdateExtraDetails(string imagePath);
		void LaunchPreferencesPanel();
		BaseApplicationPanel ActivePanel
		{
			get;
		}
	}
}
