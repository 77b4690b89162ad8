using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer.widgets
{
	/// <summary>
	/// A gauge: a bar filled in proportion to value / maximum, with the text
	/// "value unit separator maximum unit" on it, for example "156M of 256M". In indeterminate mode
	/// a block runs across the bar, moved by the timer while it runs.
	/// </summary>
	[System.Serializable]
	public class Gauge : JComponent
	{
		/// <summary>
		/// The gauge's timer. The base class uses it for the indeterminate animation; a subclass
		/// may set its own in SetupComponents.
		/// </summary>
		protected internal javax.swing.Timer timer;

		private int value;

		private int maximum;

		private bool indeterminate;

		private int animationStep;

		private string unit;

		private string separator;

		private Color barColor;

		public static void InitializeStatics()
		{
		}

		public Gauge()
		{
			unit = "";
			separator = " / ";
			setOpaque(true);
			SetColors(Color.white, new Color(90, 130, 200));
			SetupComponents();
		}

		/// <summary>
		/// Called once by the constructor, after the defaults are set.
		/// </summary>
		internal virtual void SetupComponents()
		{
			timer = new javax.swing.Timer(100, new GaugeAnimator(this));
			setBorder(BorderFactory.createEtchedBorder());
			setPreferredSize(new Dimension(60, 14));
			setMinimumSize(new Dimension(20, 10));
		}

		/// <summary>
		/// Background and bar colours.
		/// </summary>
		public virtual void SetColors(Color background, Color bar)
		{
			setBackground(background);
			barColor = bar;
			repaint();
		}

		/// <summary>
		/// The unit written after each number.
		/// </summary>
		public virtual void SetUnit(string str)
		{
			unit = str == null ? "" : str;
			repaint();
		}

		/// <summary>
		/// The text between value and maximum.
		/// </summary>
		public virtual void SetSeparator(string str)
		{
			separator = str == null ? "" : str;
			repaint();
		}

		public virtual int GetValue()
		{
			return value;
		}

		public virtual void SetValue(int i)
		{
			value = i;
			repaint();
		}

		/// <summary>
		/// The maximum; 0 shows an empty bar without text.
		/// </summary>
		public virtual int GetMaximum()
		{
			return maximum;
		}

		public virtual void SetMaximum(int i)
		{
			maximum = i;
			repaint();
		}

		public virtual void SetIndeterminate(bool b)
		{
			indeterminate = b;
			animationStep = 0;
			repaint();
		}

		public virtual bool IsIndeterminate()
		{
			return indeterminate;
		}

		public virtual void StartTimer()
		{
			if (!timer.isRunning())
			{
				timer.start();
			}
		}

		/// <summary>
		/// Stops the timer.
		/// </summary>
		public virtual void StopTimer()
		{
			if (timer.isRunning())
			{
				timer.stop();
			}
		}

		internal virtual void Animate()
		{
			if (indeterminate)
			{
				animationStep++;
				repaint();
			}
		}

		internal virtual string GetText()
		{
			return new java.lang.StringBuffer().append(value).append(unit).append(separator).append(maximum).append(unit).toString();
		}

		protected override void paintComponent(Graphics g)
		{
			Insets insets = getInsets();
			int x = insets.left;
			int y = insets.top;
			int width = getWidth() - insets.left - insets.right;
			int height = getHeight() - insets.top - insets.bottom;
			if (width <= 0 || height <= 0)
			{
				return;
			}
			g.setColor(getBackground());
			g.fillRect(x, y, width, height);
			g.setColor(barColor);
			if (indeterminate)
			{
				// A block a quarter of the width wide moves 4 pixels per tick and starts again
				// from the left once it has left the bar.
				int block = java.lang.Math.max(4, width / 4);
				int offset = animationStep * 4 % (width + block) - block;
				int left = java.lang.Math.max(0, offset);
				int right = java.lang.Math.min(width, offset + block);
				if (right > left)
				{
					g.fillRect(x + left, y, right - left, height);
				}
				return;
			}
			if (maximum <= 0)
			{
				return;
			}
			int filled = (int)((long)width * java.lang.Math.max(0, java.lang.Math.min(value, maximum)) / maximum);
			g.fillRect(x, y, filled, height);
			string text = GetText();
			FontMetrics metrics = g.getFontMetrics();
			g.setColor(getForeground());
			g.drawString(text, x + (width - metrics.stringWidth(text)) / 2, y + (height - metrics.getHeight()) / 2 + metrics.getAscent());
		}

		protected Gauge(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Moves the indeterminate block on each timer tick.
		/// </summary>
		internal sealed class GaugeAnimator : java.lang.Object, ActionListener
		{
			private readonly Gauge gauge;

			internal GaugeAnimator(Gauge gauge)
			{
				this.gauge = gauge;
			}

			public void actionPerformed(ActionEvent e)
			{
				gauge.Animate();
			}
		}
	}
}
