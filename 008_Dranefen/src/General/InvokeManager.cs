using System;
using System.Windows.Forms;

namespace Dranefen.General
{
	/// <summary>
	/// Provides easy access to using Control.Invoke and Control.BeginInvoke without creating
	/// delegates and such.
	/// </summary>
	public static class InvokeManager
	{
		#region Static readonly methods

		public class Generic
		{
			public static void InvokeMethod( Control control, ParameterizedInvokeHandler method )
			{
				InvokeMethod( control, method, false, new object[0] );
			}

			public static void InvokeMethod( Control control, ParameterizedInvokeHandler method, params object[] args )
			{
				InvokeMethod( control, method, false, args );
			}

			public static void BeginInvokeMethod( Control control, ParameterizedInvokeHandler method )
			{
				InvokeMethod( control, method, true, new object[0] );
			}

			public static void BeginInvokeMethod( Control control, ParameterizedInvokeHandler method, params object[] args )
			{
				InvokeMethod( control, method, true, args );
			}

			public static T InvokeMethod<T>( Control control, ParameterizedInvokeHandler<T> method )
			{
				return InvokeMethod<T>( control, method, false, null );
			}

			public static T InvokeMethod<T>( Control control, ParameterizedInvokeHandler<T> method, params object[] args )
			{
				return InvokeMethod<T>( control, method, false, args );
			}

			public static T BeginInvokeMethod<T>( Control control, ParameterizedInvokeHandler<T> method )
			{
				return InvokeMethod<T>( control, method, true, null );
			}

			public static T BeginInvokeMethod<T>( Control control, ParameterizedInvokeHandler<T> method, params object[] args )
			{
				return InvokeMethod<T>( control, method, true, args );
			}


			public static void InvokeMethod( Control control, InvokeHandler method )
			{
				InvokeMethod( control, method, false );
			}

			public static T InvokeMethod<T>( Control control, InvokeHandler<T> method )
			{
				return InvokeMethod<T>( control, method, false );
			}

			public static void BeginInvokeMethod( Control control, InvokeHandler method )
			{
				InvokeMethod( control, method, true );
			}

			public static T BeginInvokeMethod<T>( Control control, InvokeHandler<T> method )
			{
				return InvokeMethod<T>( control, method, true );
			}


			private static void InvokeMethod( Control control, ParameterizedInvokeHandler method, bool async, params object[] args )
			{
				// A null or disposing control makes the call a silent no-op, so the method does
				// not run at all and callers get no error.
				if ( control == null || control.Disposing )
					return;

				// On the UI thread the handler runs directly; marshalling through Invoke there
				// would be unnecessary.
				if ( !control.InvokeRequired )
					method.Invoke( args );
				else
				{
					// Null args can only come from the generic overloads without arguments; the
					// handler is then marshalled with no parameter list.
					if ( args == null )
					{
						if ( async )
							control.BeginInvoke( method );
						else
							control.Invoke( (Delegate)method );
					}
					else
					{
						// The args array is wrapped in another array so that Invoke passes it as
						// the handler's single parameter instead of spreading it over several
						// parameters.
						if ( async )
							control.BeginInvoke( method, new object[]{ args } );
						else
							control.Invoke( method, new object[]{ args } );
					}					
				}
			}

			private static T InvokeMethod<T>( Control control, ParameterizedInvokeHandler<T> method, bool async, params object[] args )
			{
				// Returns default(T) instead of calling the handler when the control is null or
				// disposing, so a 0 or null result may mean the method never ran.
				if ( control == null || control.Disposing )
					return default( T );

				if ( !control.InvokeRequired )
					return method.Invoke( args );
				else
				{
					// Unlike the void overloads, the generic overloads without arguments pass null
					// here, so their handler is marshalled with a null argument array.
					if ( args == null )
					{
						// BeginInvoke returns an IAsyncResult, not the handler's result, so that
						// object is returned only when T can hold it, else default(T).
						if ( async )
							return AsyncResult<T>( control.BeginInvoke( method, new object[]{ args } ) );
						else
							return (T)control.Invoke( method, new object[]{ args } );
					}
					else
					{
						if ( async )
							return AsyncResult<T>( control.BeginInvoke( method, new object[]{ args } ) );
						else
							return (T)control.Invoke( method, new object[]{ args } );
					}					
				}
			}


			/// <summary>
			/// Same null and disposing guard as the parameterized overloads; the handler takes no
			/// arguments.
			/// </summary>
			private static void InvokeMethod( Control control, InvokeHandler method, bool async )
			{
				if ( control == null || control.Disposing )
					return;

				if ( !control.InvokeRequired )
					method.Invoke();
				else
				{
					if ( async )
						control.BeginInvoke( method );
					else
						control.Invoke( (Delegate)method );
				}
			}

			private static T InvokeMethod<T>( Control control, InvokeHandler<T> method, bool async )
			{
				if ( control == null || control.Disposing )
					return default( T );

				if ( !control.InvokeRequired )
					return method.Invoke();
				else
				{
					// As with the parameterized form, the async path returns the IAsyncResult from
					// BeginInvoke when T can hold it, not a value from the handler.
					if ( async )
						return AsyncResult<T>( control.BeginInvoke( method ) );
					else
						return (T)control.Invoke( (Delegate)method );
				}
			}

			private static T AsyncResult<T>( IAsyncResult result )
			{
				return result is T ? (T)(object)result : default( T );
			}
		}


		/// <summary>
		/// Changes the Enabled property of a control.
		/// </summary>
		/// <param name="control">The control or form.</param>
		/// <param name="enabled">The new enabled value.</param>
		public static void SetEnabled( Control control, bool enabled )
		{
			SetEnabled( control, enabled, false );
		}

		/// <summary>
		/// Changes the Enabled property of a control.
		/// </summary>
		/// <param name="control">The control or form.</param>
		/// <param name="enabled">The new enabled value.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void SetEnabled( Control control, bool enabled, bool async )
		{
			// When called off the UI thread, this method re-enters itself on the control's thread
			// through the Action, and there it takes the direct branch.
			if ( control.InvokeRequired )
			{
				// Binds to the two-argument overload, so the marshalled call always runs
				// synchronously on the UI thread.
				var method = new Action<Control, bool>( SetEnabled );

				if ( async )
					control.BeginInvoke( method, control, enabled );
				else
					control.Invoke( method, control, enabled );
			}
			else
				control.Enabled = enabled;
		}

		/// <summary>
		/// Changes the Enabled property of a toolstrip.
		/// </summary>
		/// <param name="toolstrip">The toolstrip.</param>
		/// <param name="enabled">The new enabled value.</param>
		public static void SetEnabled( ToolStripItem toolstrip, bool enabled )
		{
			SetEnabled( toolstrip, enabled, false );
		}

		/// <summary>
		/// Changes the Enabled property of a toolstrip.
		/// </summary>
		/// <param name="toolstrip">The toolstrip.</param>
		/// <param name="enabled">The new enabled value.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void SetEnabled( ToolStripItem toolstrip, bool enabled, bool async )
		{
			// A ToolStripItem is not a Control, so marshalling goes through its Owner; an item
			// with no owner throws here.
			if ( toolstrip.Owner.InvokeRequired )
			{
				var method = new Action<ToolStripItem, bool>( SetEnabled );

				if ( async )
					toolstrip.Owner.BeginInvoke( method, toolstrip, enabled );
				else
					toolstrip.Owner.Invoke( method, toolstrip, enabled );
			}
			else
				toolstrip.Enabled = enabled;
		}


		/// <summary>
		/// Changes the Visible property of a control.
		/// </summary>
		/// <param name="control">The control or form.</param>
		/// <param name="visible">The new visible value.</param>
		public static void SetVisible( Control control, bool visible )
		{
			SetVisible( control, visible, false );
		}

		/// <summary>
		/// Changes the Visible property of a control.
		/// </summary>
		/// <param name="control">The control or form.</param>
		/// <param name="visible">The new visible value.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void SetVisible( Control control, bool visible, bool async )
		{
			// Same marshalling pattern as SetEnabled: the call re-enters on the UI thread and then
			// sets the property directly.
			if ( control.InvokeRequired )
			{
				var method = new Action<Control, bool>( SetVisible );

				if ( async )
					control.BeginInvoke( method, control, visible );
				else
					control.Invoke( method, control, visible );
			}
			else
				control.Visible = visible;
		}

		/// <summary>
		/// Changes the Visible property of a toolstrip.
		/// </summary>
		/// <param name="toolstrip">The toolstrip.</param>
		/// <param name="visible">The new visible value.</param>
		public static void SetVisible( ToolStripItem toolstrip, bool visible )
		{
			SetVisible( toolstrip, visible, false );
		}

		/// <summary>
		/// Changes the Visible property of a toolstrip.
		/// </summary>
		/// <param name="toolstrip">The toolstrip.</param>
		/// <param name="visible">The new visible value.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void SetVisible( ToolStripItem toolstrip, bool visible, bool async )
		{
			// Marshals through the item's Owner, as SetEnabled does for tool strip items.
			if ( toolstrip.Owner.InvokeRequired )
			{
				var method = new Action<ToolStripItem, bool>( SetVisible );

				if ( async )
					toolstrip.Owner.BeginInvoke( method, toolstrip, visible );
				else
					toolstrip.Owner.Invoke( method, toolstrip, visible );
			}
			else
				toolstrip.Visible = visible;
		}


		/// <summary>
		/// Changes the Text property of a control.
		/// </summary>
		/// <param name="control">The control or form.</param>
		/// <param name="text">The new text.</param>
		public static void SetText( Control control, string text )
		{
			SetText( control, text, false );
		}

		/// <summary>
		/// Changes the Text property of a control.
		/// </summary>
		/// <param name="control">The control or form.</param>
		/// <param name="text">The new text.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void SetText( Control control, string text, bool async )
		{
			// Same re-entrant marshalling; the text is passed as an argument, so the value
			// captured at call time is the one applied.
			if ( control.InvokeRequired )
			{
				var method = new Action<Control, string>( SetText );

				if ( async )
					control.BeginInvoke( method, control, text );
				else
					control.Invoke( method, control, text );
			}
			else
				control.Text = text;
		}

		/// <summary>
		/// Changes the Text property of a toolstrip.
		/// </summary>
		/// <param name="toolstrip">The toolstrip.</param>
		/// <param name="text">The new text.</param>
		public static void SetText( ToolStripItem toolstrip, string text )
		{
			SetText( toolstrip, text, false );
		}

		/// <summary>
		/// Changes the Text property of a toolstrip.
		/// </summary>
		/// <param name="toolstrip">The toolstrip.</param>
		/// <param name="text">The new text.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void SetText( ToolStripItem toolstrip, string text, bool async )
		{
			// Marshals through the item's Owner, as the other tool strip item setters do.
			if ( toolstrip.Owner.InvokeRequired )
			{
				var method = new Action<ToolStripItem, string>( SetText );

				if ( async )
					toolstrip.Owner.BeginInvoke( method, toolstrip, text );
				else
					toolstrip.Owner.Invoke( method, toolstrip, text );
			}
			else
				toolstrip.Text = text;
		}


		/// <summary>
		/// Gets the SelectedIndex property of a ComboBox.
		/// </summary>
		/// <param name="comboBox">The combo box.</param>
		/// <returns>The index of the item selected from the combo box.</returns>
		public static int GetComboBoxSelectedIndex( ComboBox comboBox )
		{
			// Always synchronous, because the caller needs the index returned from the UI thread.
			if ( comboBox.InvokeRequired )
			{
				var method = new Func<ComboBox, int>( GetComboBoxSelectedIndex );

				return (int)comboBox.Invoke( method, comboBox );
			}
			else
				return comboBox.SelectedIndex;
		}


		/// <summary>
		/// Closes a form.
		/// </summary>
		/// <param name="form">The form to close.</param>
		public static void CloseForm( Form form )
		{
			CloseForm( form, false );
		}

		/// <summary>
		/// Show a form.
		/// </summary>
		/// <param name="form">The form to show.</param>
		public static void ShowForm( Form form )
		{
			ShowForm( form, false );
		}

		/// <summary>
		/// Show a form as a modal dialog.
		/// </summary>
		/// <param name="form">The form to show as a modal dialog.</param>
		public static void ShowDialogForm( Form form )
		{
			ShowDialogForm( form, false );
		}

		/// <summary>
		/// Show a form as a modal dialog.
		/// </summary>
		/// <param name="form">The form to show as a modal dialog.</param>
		/// <param name="owner">Any object that owns the form.</param>
		public static void ShowDialogForm( Form form, IWin32Window owner )
		{
			ShowDialogForm( form, owner, false );
		}

		/// <summary>
		/// Hide a form.
		/// </summary>
		/// <param name="form">The form to hide.</param>
		public static void HideForm( Form form )
		{
			HideForm( form, false );
		}


		/// <summary>
		/// Closes a form.
		/// </summary>
		/// <param name="form">The form to close.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void CloseForm( Form form, bool async )
		{
			// Close is marshalled like the property setters; with async true the caller may
			// continue before the form has closed.
			if ( form.InvokeRequired )
			{
				var method = new Action<Form>( CloseForm );

				if ( async )
					form.BeginInvoke( method, form );
				else
					form.Invoke( method, form );
			}
			else
				form.Close();
		}

		/// <summary>
		/// Show a form.
		/// </summary>
		/// <param name="form">The form to show.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void ShowForm( Form form, bool async )
		{
			if ( form.InvokeRequired )
			{
				var method = new Action<Form>( ShowForm );

				if ( async )
					form.BeginInvoke( method, form );
				else
					form.Invoke( method, form );
			}
			else
				form.Show();
		}

		/// <summary>
		/// Show a form as a modal dialog.
		/// </summary>
		/// <param name="form">The form to show as a modal dialog.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void ShowDialogForm( Form form, bool async )
		{
			// ShowDialog blocks until the dialog closes, so a synchronous Invoke from a background
			// thread waits that long.
			if ( form.InvokeRequired )
			{
				var method = new Action<Form>( ShowDialogForm );

				if ( async )
					form.BeginInvoke( method, form );
				else
					form.Invoke( method, form );
			}
			else
				form.ShowDialog();
		}

		/// <summary>
		/// Show a form as a modal dialog.
		/// </summary>
		/// <param name="form">The form to show as a modal dialog.</param>
		/// <param name="owner">Any object that owns the form.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void ShowDialogForm( Form form, IWin32Window owner, bool async )
		{
			// The owner travels with the marshalled call, and the dialog is shown on the form's
			// thread.
			if ( form.InvokeRequired )
			{
				var method = new Action<Form, IWin32Window>( ShowDialogForm );

				if ( async )
					form.BeginInvoke( method, form, owner );
				else
					form.Invoke( method, form, owner );
			}
			else
				form.ShowDialog( owner );
		}

		/// <summary>
		/// Hide a form.
		/// </summary>
		/// <param name="form">The form to hide.</param>
		/// <param name="async">Set if the execution of this method should be async.</param>
		public static void HideForm( Form form, bool async )
		{
			if ( form.InvokeRequired )
			{
				var method = new Action<Form>( HideForm );

				if ( async )
					form.BeginInvoke( method, form );
				else
					form.Invoke( method, form );
			}
			else
				form.Hide();
		}
		#endregion
	}
}
