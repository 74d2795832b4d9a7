using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.SecuritySubsystem;
using Controls = EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
	#region UsersSessionsList.xaml

	/// <summary>
	/// Interaction logic for UsersSessionsList.xaml
	/// </summary>
	public partial class UsersSessionsList : EVRELIO.WELDATEC.Controls.RibbonWindowBase
	{
		#region Data Members

		/// <summary>
		/// Holds the sessions collection.
		/// </summary>
		private EVRELIO.WELDATEC.SecuritySubsystem.Entities.UsersSessions sessions = null;

		/// <summary>
		/// Holds the remote sessions collection.
		/// </summary>
		private EVRELIO.WELDATEC.SecuritySubsystem.Entities.RemoteUsersSessions remoteUserSessions = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UsersSessionsList class.
		/// </summary>
		public UsersSessionsList()
		{
			this.InitializeComponent();
			this.sessions = SecurityManager.Instance.SecurityAgent.GetUsersSessions();
			this.remoteUserSessions = SecurityManager.Instance.SecurityAgent.GetRemoteUsersSessions();
			this.sessionsGrid.ItemsSource = this.sessions.Sessions.OrderByDescending(i => i.LoginTime);
		}

		#endregion

		#region Event Handlers [Private]

		/// <summary>
		/// Sorts the sessions grid by login time.
		/// </summary>
		/// <param name="sender">The Sender Object</param>
		/// <param name="e">The event arguments</param>
		private void dgActiveUsers_Sorting(object sender, DataGridSortingEventArgs e)
		{
			DataGridColumn column = this.sessionsGrid.Columns[e.Column.DisplayIndex];
			if (e.Column != null && e.Column.DisplayIndex == 1)
			{
				if (e.Column.SortDirection != null)
				{
					if (e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending)
					{
						this.sessionsGrid.ItemsSource = this.sessions.Sessions.OrderBy(i => i.LoginTime);
						column.SortDirection = e.Column.SortDirection;
					}
					else
					{
						this.sessionsGrid.ItemsSource = this.sessions.Sessions.OrderByDescending(i => i.LoginTime);
					}
				}
				else
				{
					this.sessionsGrid.ItemsSource = this.sessions.Sessions.OrderByDescending(i => i.LoginTime);
				}
			}
		}

		/// <summary>
		/// Handler method for the OK button.
		/// </summary>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		/// <param name="sender">sender object</param>
		private void btnCancel_Executed(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
			this.Close();
		}

		/// <summary>
		/// Closes the window with a negative dialog result.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void button1_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		/// <summary>
		/// Handler method for Help Command.
		/// </summary>
		/// <param name="sender">The Sender Object</param>
		/// <param name="e">The event arguments.</param>
		private void CommandBinding_Executed(Object sender, ExecutedRoutedEventArgs e)
		{
			Controls.WELDATECHelpProvider.ShowTopic(HelpIDs.FrameworkUsersSessionsList);
		}

		#endregion
	}

	#endregion
}
