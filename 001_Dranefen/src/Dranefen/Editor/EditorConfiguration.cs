using System;
using Dranefen.General;
using ZalbeTia;
using System.IO;

namespace Dranefen.Editor
{
	/// <summary>
	/// Конфигурирование настроек изображения.
	/// </summary>
	public sealed class EditorConfiguration : Configuration
	{
		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string enableWarningsKey = Path.Combine("Workspace", "ViewSettings.EnableWarnings");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string maximumHistoryItemsKey = Path.Combine("Workspace", "ViewSettings.MaximumHistoryItems");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string filterPreviewDelayKey = Path.Combine("Workspace", "ViewSettings.FilterPreviewDelay");

		/// <summary>
		/// Путь доступа к параметру. Тип значения перечисления.
		/// </summary>
		private readonly string selectionTypeKey = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAaQBvAG4AVAB5AHAAZQA=");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string selectionFixedWidthKey = Path.Combine("Workspace", "ViewSettings.SelectionFixedWidth");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string selectionFixedHeightKey = Path.Combine("Workspace", "ViewSettings.SelectionFixedHeight");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string selectionAspectWidthKey = Path.Combine("Workspace", "ViewSettings.SelectionAspectWidth");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string selectionAspectHeightKey = Path.Combine("Workspace", "ViewSettings.SelectionAspectHeight");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string showImageTrackerKey = TextHelpers.DecodeBase64Text("UwBoAG8AdwBJAG0AYQBnAGUAVAByAGEAYwBrAGUAcgA=");

		/// <summary>
		/// Путь доступа к параметру.
		/// </summary>
		private readonly string useScaledPreviewKey = TextHelpers.DecodeBase64Text("VQBzAGUAUwBjAGEAbABlAGQAUAByAGUAdgBpAGUAdwA=");

		public EditorConfiguration() : base("")
		{
		}

		public override void LoadDefaults()
		{
			Parameters.SetDefaultParameter(enableWarningsKey, bool.TrueString);
			Parameters.SetDefaultParameter(maximumHistoryItemsKey, TextHelpers.DecodeBase64Text("MgA1AA=="));
			Parameters.SetDefaultParameter(filterPreviewDelayKey, TextHelpers.DecodeBase64Text("MgA1ADAA"));
			Parameters.SetDefaultEnumParameter<AdvancedPictureBox.SelectionTypes>(selectionTypeKey, AdvancedPictureBox.SelectionTypes.SelectionFromRectangle);
			Parameters.SetDefaultParameter(selectionFixedWidthKey, TextHelpers.DecodeBase64Text("NQAwADAA"));
			Parameters.SetDefaultParameter(selectionFixedHeightKey, TextHelpers.DecodeBase64Text("NQAwADAA"));
			Parameters.SetDefaultParameter(selectionAspectWidthKey, TextHelpers.DecodeBase64Text("MQA="));
			Parameters.SetDefaultParameter(selectionAspectHeightKey, TextHelpers.DecodeBase64Text("MQA="));
			Parameters.SetDefaultParameter(showImageTrackerKey, bool.TrueString);
			Parameters.SetDefaultParameter(useScaledPreviewKey, bool.TrueString);
		}

		public override ConfigurationPanel ConfigurationPanel
		{
			get { return new EditorConfigurationPanel(this); }
		}

		/// <summary>
		/// Применение предупреждений в обозревателе.
		/// </summary>
		public bool EnableWarnings
		{
			get
			{
				String text = Parameters.GetParameter(enableWarningsKey);
				bool result = Boolean.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(enableWarningsKey, value.ToString()); }
		}

		/// <summary>
		/// Максимально допустимое число предыдущих действий для отмены в рабочей области.
		/// </summary>
		public int MaximumHistoryItems
		{
			get
			{
				String text = Parameters.GetParameter(maximumHistoryItemsKey);
				int result = Int32.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(maximumHistoryItemsKey, value.ToString()); }
		}

		/// <summary>
		/// Задержка (в миллисекундах) получения предварительного просмотра графического фильтра.
		/// </summary>
		public int FilterPreviewDelay
		{
			get
			{
				String text = Parameters.GetParameter(filterPreviewDelayKey);
				int result = Int32.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(filterPreviewDelayKey, value.ToString()); }
		}

		/// <summary>
		/// Тип выделения предстоящих действий в окне.
		/// </summary>
		public AdvancedPictureBox.SelectionTypes SelectionType
		{
			get { return Parameters.GetEnumParameter<AdvancedPictureBox.SelectionTypes>(selectionTypeKey); }
			set { Parameters.SetEnumParameter<AdvancedPictureBox.SelectionTypes>(selectionTypeKey, value); }
		}

		/// <summary>
		/// Фиксированная ширина выделения в пикселях.
		/// </summary>
		public int SelectionFixedWidth
		{
			get
			{
				String text = Parameters.GetParameter(selectionFixedWidthKey);
				int result = Int32.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(selectionFixedWidthKey, value.ToString()); }
		}

		/// <summary>
		/// Фиксированная высота выделения в пикселях.
		/// </summary>
		public int SelectionFixedHeight
		{
			get
			{
				String text = Parameters.GetParameter(selectionFixedHeightKey);
				int result = Int32.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(selectionFixedHeightKey, value.ToString()); }
		}

		/// <summary>
		/// Ширина выделения с фиксированным размером соотношения сторон.
		/// </summary>
		public int SelectionAspectWidth
		{
			get
			{
				String text = Parameters.GetParameter(selectionAspectWidthKey);
				int result = Int32.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(selectionAspectWidthKey, value.ToString()); }
		}

		/// <summary>
		/// Высота выделения с фиксированным размером соотношения сторон.
		/// </summary>
		public int SelectionAspectHeight
		{
			get
			{
				String text = Parameters.GetParameter(selectionAspectHeightKey);
				int result = Int32.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(selectionAspectHeightKey, value.ToString()); }
		}

		/// <summary>
		/// Видимость слежения за текущим местоположением выбранной области.
		/// </summary>
		public bool ShowImageTracker
		{
			get
			{
				String text = Parameters.GetParameter(showImageTrackerKey);
				bool result = Boolean.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(showImageTrackerKey, value.ToString()); }
		}

		/// <summary>
		/// Применение масштабированного предварительного просмотра.
		/// </summary>
		public bool UseScaledPreview
		{
			get
			{
				String text = Parameters.GetParameter(useScaledPreviewKey);
				bool result = Boolean.Parse(text);
				return result;
			}
			set { Parameters.SetParameter(useScaledPreviewKey, value.ToString()); }
		}
	}
}
