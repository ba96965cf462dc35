using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalbeTia;
using static Dranefen.General.Tween;

namespace Dranefen.Editor 
{
	/// <summary>
	/// Применение графического фильтра к изображению.
	/// </summary>
	partial class ApplyFilterDialog 
	{
		/// <summary>
		/// Система разрешения зависимостей (контекст).
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Панель прогресса применения наложения фильтра к изображению.
		/// </summary>
		private ZalbeTia.ProgressBar progressBar;

		/// <summary>
		/// Объект кнопки "Отмена".
		/// </summary>
		private ZalbeTia.Button cancelButton;

		/// <summary>
		/// Инициализация формы.
		/// </summary>
		private void InitializeComponent() 
		{
			// инициализация компонентов
			this.progressBar = new ZalbeTia.ProgressBar();
			this.cancelButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();


			// ContainerPanel

			// Добавление элементов управления в коллекцию дочерних элементов.
			this.ContainerPanel.Controls.Add(this.cancelButton);
			this.ContainerPanel.Controls.Add(this.progressBar);

			// Установка размера.
			this.ContainerPanel.Size = new System.Drawing.Size(390, 36);

			// progressBar

			// Установка координат позиции.
			this.progressBar.Location = new System.Drawing.Point(3, 11);

			// Установка имени.
			this.progressBar.Name = "progressBar1";

			this.progressBar.ProgressWrap = TextureWrapMode.Stretch;
			this.progressBar.Pushed = false;

			// Установка размера.
			this.progressBar.Size = new System.Drawing.Size(294, 14);

			// Отключение фокусировки и получения фокуса.
			this.progressBar.TabIndex = 0;
			this.progressBar.TabStop = false;

			// Установка текста.
			this.progressBar.Text = TextHelpers.DecodeBase64Text("MAAlAA==");

			// Установка выравнивания.
			this.progressBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.progressBar.TweenType = TweenType.Linear;
			this.progressBar.Value = 0;

			// Формат вывода значения прогресса.
			this.progressBar.ValueFormat = TextHelpers.DecodeBase64Text("ewAwAH0AJQA=");

			// cancelButton

			// Кнопка на форме работает как Cancel - при нажатии на клавишу Escape.
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;

			// Переопределение разрешения.
			this.cancelButton.Enabled = false;

			// Не отображать изображения.
			this.cancelButton.Image = null;

			// Установка координат позиции.
			this.cancelButton.Location = new System.Drawing.Point(303, 8);

			// Установка имени.
			this.cancelButton.Name = ("");

			// Установка размера.
			this.cancelButton.Size = new System.Drawing.Size(80, 21);

			// Установка пути расположения текстур скина.
			this.cancelButton.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBCAHUAdAB0AG8AbgA=");

			// Установка индекса вкладки.
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");

			// Выравнивание текста в кнопке на форме.
			this.cancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// Добавление события на нажатие кнопки.
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);


			// Окно формы
			
			// Установка размера автоматического масштабирования элементов формы.
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

			// Установка режима автоматического масштабирования элементов формы.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			// Установка кнопки формы как Cancel.
			this.CancelButton = this.cancelButton;

			// Отключение закрытия формы кнопкой.
			this.CanClose = false;

			// Отключение возможности изменения размера.
			this.CanSize = false;

			// Размер клиентской области.
			this.ClientSize = new System.Drawing.Size(400, 68);

			// Установка курсора указателя мышки при работе.
			this.Cursor = Cursors.AppStarting;

			// Позиция расположения формы.
			this.Location = new System.Drawing.Point(0, 0);

			// Установка имени формы.
			this.Name = TextHelpers.DecodeBase64Text("QQBwAHAAbAB5AEYAaQBsAHQAZQByAEQAaQBhAGwAbwBnAA==");

			// Не отображать форму в панели задач Windows.
			this.ShowInTaskbar = false;

			// Позиция формы при первом запуске.
			this.StartPosition = FormStartPosition.CenterParent;

			// Установка заголовка формы.
			this.Text = TextHelpers.DecodeBase64Text("QQBwAHAAbAB5AGkAbgBnACAAZgBpAGwAdABlAHIAIABjAGgAYQBuAGcAZQBzAC4AIABQAGwAZQBhAHMAZQAgAHcAYQBpAHQALgAuAC4A");

			// ContainerPanel

			// Возобновление расчетов в области клиентской части.
			this.ContainerPanel.ResumeLayout(false);

			// Обработка задержек и приостановки.
			this.ResumeLayout(false);
		}
	}
}
