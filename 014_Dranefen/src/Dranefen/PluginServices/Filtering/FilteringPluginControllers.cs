/*
 * Groups the enabled, browsable filtering plugins into three category lists, one per filter type.
 * The lists are built lazily: the first read of any category property calls LoadCategories with
 * sorting on. DisposeAll runs the base disposal, then empties the controller list and all three
 * category lists.
 */
namespace Dranefen.PluginServices.Filtering
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows.Forms;
	
	/// <summary>
	/// Менеджер плагинов для текстовой фильтрации изображений.
	/// </summary>
	public sealed class FilteringPluginControllers : BasePluginControllers, IPluginControllersCollection {
		
		/// <summary>
		/// Passes the filtering plugin base type to the base class, and CreateController below
		/// supplies the matching controller type.
		/// </summary>
		public FilteringPluginControllers() : base(typeof(Dranefen.PluginsInterface.Filtering.FilteringPluginBase)) { }
		
		#region Fields
		
		/// <summary>
		/// Set to false when LoadCategories starts and to true when it finishes, so the getters
		/// load only until one load has completed.
		/// </summary>
		bool categoriesLoaded = false;
		
		List<string> fixCategories = null;
		/// <summary>
		/// Получить список уникальных категорий в рамках известных одному менеджеру плагинов категорий:
		/// <see cref="Dranefen.PluginsInterface.Filtering.FilterTypes.Fix"/>.
		/// </summary>
		public List<string> FixCategories {
			get {
				if (!categoriesLoaded)
					LoadCategories(true);
				return fixCategories;
			}
		}
		
		List<string> adjustmentCategories = null;
		/// <summary>
		/// Получить список уникальных категорий в рамках известных одному менеджеру плагинов категорий:
		/// <see cref="Dranefen.PluginsInterface.Filtering.FilterTypes.Adjustment"/>.
		/// </summary>
		public List<string> AdjustmentCategories {
			get {
				if (!categoriesLoaded)
					LoadCategories(true);
				return adjustmentCategories;
			}
		}
		
		List<string> effectCategories = null;
		/// <summary>
		/// Получить список уникальных категорий в рамках известных одному менеджеру плагинов категорий:
		/// <see cref="Dranefen.PluginsInterface.Filtering.FilterTypes.Effect"/>.
		/// </summary>
		public List<string> EffectCategories {
			get {
				if (!categoriesLoaded)
					LoadCategories(true);
				return effectCategories;
			}
		}

		#endregion
		
		/// <summary>
		/// Заполнить списки категорий плагинов.
		/// </summary>
		/// <param name="sort"> Сортировать списки категорий. </param>
		public void LoadCategories(bool sort) {
			categoriesLoaded = false;
			// List.Count is an upper bound on capacity, because each controller adds at most one
			// category.
			fixCategories = new List<string>(List.Count);
			adjustmentCategories = new List<string>(List.Count);
			effectCategories = new List<string>(List.Count);
			// The foreach casts every entry to FilteringPluginController, so an entry of another
			// type throws and leaves categoriesLoaded false.
			foreach (FilteringPluginController pluginController in List) {
				if (!pluginController.Enabled)
					continue;
				Dranefen.PluginsInterface.Filtering.FilteringPluginBase plugin = pluginController.Instance;
				if (!plugin.Browsable)
					continue;
				// Plugin types other than the three listed are skipped.
				switch (plugin.Type) {
					case Dranefen.PluginsInterface.Filtering.FilterTypes.Fix:
						// Contains is case-sensitive, so "Blur" and "blur" both stay in the list,
						// even though the sort below ignores case.
						if (!fixCategories.Contains(plugin.Category))
							fixCategories.Add(plugin.Category);
						break;
					case Dranefen.PluginsInterface.Filtering.FilterTypes.Adjustment:
						if (!adjustmentCategories.Contains(plugin.Category))
							adjustmentCategories.Add(plugin.Category);
						break;
					case Dranefen.PluginsInterface.Filtering.FilterTypes.Effect:
						if (!effectCategories.Contains(plugin.Category))
							effectCategories.Add(plugin.Category);
						break;
				}
			}
			if (sort) {
				// Sorts case-insensitively with invariant culture: "blur", "Color", "Art" becomes
				// "Art", "blur", "Color".
				fixCategories.Sort(StringComparer.Create(CultureInfo.InvariantCulture, true));
				adjustmentCategories.Sort(StringComparer.Create(CultureInfo.InvariantCulture, true));
				effectCategories.Sort(StringComparer.Create(CultureInfo.InvariantCulture, true));
			}
			categoriesLoaded = true;
		}
		
		public override void DisposeAll() {
			base.DisposeAll();
			// categoriesLoaded stays true, so the getters return the emptied lists until
			// LoadCategories is called again.
			ClearAll();
		}

		#region Private Members

		void ClearAll() {
			List.Clear();
			// The lists are null until the first load, hence the checks.
			if (fixCategories != null)
				fixCategories.Clear();
			if (adjustmentCategories != null)
				adjustmentCategories.Clear();
			if (effectCategories != null)
				effectCategories.Clear();
		}

		#endregion

		protected override BasePluginController CreateController(Type pluginType) {
			return new FilteringPluginController(pluginType);
		}
	}
	
}
