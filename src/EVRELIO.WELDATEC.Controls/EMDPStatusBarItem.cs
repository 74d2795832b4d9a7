/*
 * A user control for one status bar entry, with an image in one bordered area and a text value in
 * another. Text is set directly through StatusValue or bound to a source property, and each
 * replaces the other. The image source lives in a field and is announced through PropertyChanged
 * so markup can bind to it. Colour properties are write-only resource keys, looked up with
 * FindResource at the moment they are set.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace EVRELIO.WELDATEC.Controls
{
	/// <summary>
	/// EMDPStatusBarItem.xaml 的交互逻辑
	/// </summary>
	public partial class EMDPStatusBarItem : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// 初始化 EMDPStatusBarItem 实例。
		/// </summary>
		public EMDPStatusBarItem()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// 属性值改变事件。
		/// </summary>
		PropertyChangedEventHandler ComponentConnector;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler current = this.ComponentConnector;
				PropertyChangedEventHandler original;
				// Lock-free add: combine with the current list, and retry if another thread
				// swapped the field in between, so no handler is lost.
				do
				{
					original = current;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.ComponentConnector, value2, original);
				}
				while (current != original);
			}
			remove
			{
				PropertyChangedEventHandler current = this.ComponentConnector;
				PropertyChangedEventHandler original;
				// Same retry loop as add; removing a handler that was never added leaves the list
				// unchanged.
				do
				{
					original = current;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.ComponentConnector, value2, original);
				}
				while (current != original);
			}
		}

		private void SetProperty<T>(ref T field, T newValue, string prop)
		{
			// An equal value, including null replacing null, leaves the field alone and raises no
			// notification.
			if (!object.Equals(field, newValue))
			{
				field = newValue;
				if (this.ComponentConnector != null)
				{
					this.ComponentConnector(this, new PropertyChangedEventArgs(prop));
				}
			}
		}

		/// <summary>
		/// 状态字段标签值。
		/// </summary>
		public string StatusValue
		{
			get
			{
				return this.StatusValueTextBlock.Text;
			}
			set
			{
				// Setting a local value here clears a binding installed by SetStatusValueBinding,
				// and it raises no PropertyChanged.
				this.StatusValueTextBlock.Text = value;
			}
		}

		/// <summary>
		/// 状态图片来源。
		/// </summary>
		public ImageSource StatusImageSource
		{
			get
			{
				return this.statusImageSource;
			}
			set
			{
				this.SetProperty<ImageSource>(ref this.statusImageSource, value, nameof(StatusImageSource));
			}
		}

		/// <summary>
		/// 图片背景颜色。
		/// </summary>
		public string ImageBackground
		{
			set
			{
				// The string is a resource key. FindResource throws if no resource has that key in
				// the control's scope or the application, and the cast fails if the resource is
				// not a Brush.
				this.ImageBorder.Background = (Brush)base.FindResource(value);
			}
		}

		/// <summary>
		/// 图片边框颜色。
		/// </summary>
		public string ImageBorderBrush
		{
			set
			{
				this.ImageBorder.BorderBrush = (Brush)base.FindResource(value);
			}
		}

		/// <summary>
		/// 状态区域背景颜色。
		/// </summary>
		public string StatusBackground
		{
			set
			{
				this.StatusBorder.Background = (Brush)base.FindResource(value);
			}
		}

		/// <summary>
		/// 状态区域边框颜色。
		/// </summary>
		public string StatusBorderBrush
		{
			set
			{
				this.StatusBorder.BorderBrush = (Brush)base.FindResource(value);
			}
		}

		/// <summary>
		/// 图片容器的显示/隐藏属性。
		/// </summary>
		public Visibility ImageVisibility
		{
			set
			{
				this.ImageBorder.Visibility = value;
			}
		}

		/// <summary>
		/// 状态图片控件。
		/// </summary>
		public Image StatusImage
		{
			get
			{
				return this.StatusImageControl;
			}
		}

		/// <summary>
		/// 状态区域值绑定。
		/// </summary>
		/// <param name="source">绑定的数据源。</param>
		/// <param name="path">属性名称。</param>
		public void SetStatusValueBinding(object source, string path)
		{
			Binding binding = new Binding(path)
			{
				Source = source,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			// This replaces any text set through StatusValue and any earlier binding on the text.
			this.StatusValueTextBlock.SetBinding(TextBlock.TextProperty, binding);
		}

		/// <summary>
		/// 状态区域值绑定。
		/// </summary>
		/// <param name="source">绑定的数据源。</param>
		/// <param name="path">属性名称。</param>
		/// <param name="converter">状态值转换器。</param>
		public void SetStatusValueBinding(object source, string path, IValueConverter converter)
		{
			// Unlike the two-argument overload, source values pass through the converter before
			// display. A null converter shows them unconverted.
			Binding binding = new Binding
			{
				Source = source,
				Path = new PropertyPath(path, Array.Empty<object>()),
				Converter = converter
			};
			this.StatusValueTextBlock.SetBinding(TextBlock.TextProperty, binding);
		}

		private ImageSource statusImageSource;
	}
}
