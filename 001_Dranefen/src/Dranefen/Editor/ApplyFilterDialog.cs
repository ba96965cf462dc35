using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalbeTia;
using static Dranefen.General.Tween;
using Dranefen.PluginServices;
using Dranefen.PluginsInterface.Filtering;
using Dranefen.ImageIO;
using Dranefen.ImageIO.Filtering;

namespace Dranefen.Editor
{
	/// <summary>
	/// Применение графического фильтра к изображению.
	/// </summary>
	public partial class ApplyFilterDialog : SkinnedForm
	{
		/// <summary>
		/// Обработчик, выполняющий графический фильтр в фоновом режиме.
		/// </summary>
		private FilterProcessor processor = null;

		/// <summary>
		/// Применяемый графический фильтр.
		/// </summary>
		private FilteringPluginBase plugin = null;

		/// <summary>
		/// Параметры графического фильтра.
		/// </summary>
		private FilterParameters parameters = null;

		/// <summary>
		/// Исходное изображение без примененного фильтра.
		/// </summary>
		private Bitmap sourceImage = null;

		/// <summary>
		/// Конечное изображение с примененным фильтром.
		/// </summary>
		private Bitmap resultImage = null;

		/// <summary>
		/// Области фильтрации.
		/// </summary>
		private Rectangle[] selection;

		/// <summary>
		/// Флаг фоновой работы фильтра (true - работает, false - завершен или остановлен).
		/// </summary>
		private bool filterStarted = false;

		/// <summary>
		/// Результат работы фильтра - отредактированное изображение.
		/// </summary>
		public Bitmap Result
		{
			get { return resultImage; }
		}

		/// <summary>
		/// Диалог применения фильтра к копии изображения (в областях выделения; null - всё изображение).
		/// </summary>
		public ApplyFilterDialog(FilteringPluginBase plugin, FilterParameters parameters, Bitmap sourceImage, Rectangle[] selection)
		{
			InitializeComponent();

			this.plugin = plugin;
			this.parameters = parameters;
			this.sourceImage = sourceImage;
			this.selection = selection;

			// фильтр работает на месте, поэтому исходное изображение остается нетронутым в копии
			processor = new FilterProcessor((Bitmap)sourceImage.Clone());
			processor.Failed += new EventHandler(FilterProcessor_Failed);
			processor.Finished += new EventHandler(FilterProcessor_Finished);
			processor.Canceled += new EventHandler(FilterProcessor_Canceled);
			processor.Progress += new EventHandler<FilterProgressEventArgs>(FilterProcessor_Progress);
			cancelButton.Enabled = true;

			// кнопка "Отмена" только останавливает фильтр (форма закрывается по событию Canceled), а
			// как CancelButton формы она получила DialogResult.Cancel и закрывала форму сразу
			cancelButton.DialogResult = DialogResult.None;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// запуск графического фильтра в фоновом режиме
			lock (this)
			{
				if (!filterStarted)
				{
					processor.Apply(plugin, parameters, selection, false);
					filterStarted = true;
				}
			}
		}

		private void FilterProcessor_Failed(object sender, EventArgs e)
		{
			// синхронизация с основным потоком приложения
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(FilterProcessor_Failed), sender, e);
				return;
			}

			// запрет элементов интерфейса и закрытие формы с признаком прерывания
			cancelButton.Enabled = false;
			DialogResult = DialogResult.Abort;
			Close();
		}

		private void FilterProcessor_Finished(object sender, EventArgs e)
		{
			// синхронизация с основным потоком приложения
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(FilterProcessor_Finished), sender, e);
				return;
			}

			// всевозможные конечные изменения в интерфейсе, включение прогресса, активация элементов, закрытие формы
			progressBar.Value = 100;
			cancelButton.Enabled = false;
			resultImage = processor.Bitmap;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void FilterProcessor_Progress(object sender, FilterProgressEventArgs e)
		{
			// синхронизация с основным потоком приложения
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<FilterProgressEventArgs>(FilterProcessor_Progress), sender, e);
				return;
			}

			// изменение прогресса в панели прогресса в интерфейсе
			progressBar.Value = (int)e.ProgressPercents;
		}

		private void FilterProcessor_Canceled(object sender, EventArgs e)
		{
			// синхронизация с основным потоком приложения
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(FilterProcessor_Canceled), sender, e);
				return;
			}

			// закрытие формы с признаком отмены
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			if (processor == null)
			{
				Close();
				return;
			}

			// запрет элементов интерфейса и остановка фильтра
			cancelButton.Enabled = false;
			processor.Abort();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// контекст разрешения зависимостей
				if (components != null)
					components.Dispose();
			}

			// освобождение ресурсов
			base.Dispose(disposing);
		}
	}
}
