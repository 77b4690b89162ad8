// Stand-in for IKVM's Java class library (javax.swing.JSpinner and its models): the model holds the value and steps it
// (a date model by its calendar field, a number model by its step), telling change listeners; the editor is a
// formatted text field showing the value through the editor's format.
using System.Collections.Generic;
using java.awt;
using javax.swing.@event;

namespace javax.swing
{
	public interface SpinnerModel
	{
		object getValue();
		void setValue(object value);
		object getNextValue();
		object getPreviousValue();
		void addChangeListener(ChangeListener l);
		void removeChangeListener(ChangeListener l);
	}

	public abstract class AbstractSpinnerModel : java.lang.Object, SpinnerModel, java.io.Serializable
	{
		private readonly List<ChangeListener> listeners = new List<ChangeListener>();

		public abstract object getValue();
		public abstract void setValue(object value);
		public abstract object getNextValue();
		public abstract object getPreviousValue();

		public virtual void addChangeListener(ChangeListener l) { if (l != null) lock (listeners) listeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (listeners) listeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}
	}

	public class SpinnerDateModel : AbstractSpinnerModel
	{
		private java.lang.Comparable start;
		private java.lang.Comparable end;
		private java.util.Calendar value;
		private int calendarField;

		/// <summary>
		/// Unlike Swing, which throws IllegalArgumentException for a null value or calendar field,
		/// an invalid field, or a value outside start and end, this stub checks nothing.
		/// </summary>
		public SpinnerDateModel(java.util.Date value, java.lang.Comparable start, java.lang.Comparable end, int calendarField)
		{
			this.start = start;
			this.end = end;
			this.value = java.util.Calendar.getInstance();
			this.calendarField = calendarField;
			this.value.setTime(value);
		}

		public SpinnerDateModel() : this(new java.util.Date(), null, null, java.util.Calendar.DAY_OF_MONTH) { }

		public override object getNextValue()
		{
			java.util.Calendar cal = java.util.Calendar.getInstance();
			cal.setTime(value.getTime());
			cal.add(calendarField, 1);
			java.util.Date next = cal.getTime();
			return end == null || end.compareTo(next) >= 0 ? next : null;
		}

		public override object getPreviousValue()
		{
			java.util.Calendar cal = java.util.Calendar.getInstance();
			cal.setTime(value.getTime());
			cal.add(calendarField, -1);
			java.util.Date prev = cal.getTime();
			return start == null || start.compareTo(prev) <= 0 ? prev : null;
		}

		public virtual java.util.Date getDate() => value.getTime();

		public override object getValue() => value.getTime();

		public override void setValue(object value)
		{
			// A null or non-Date value fails on the cast or the equals call here, while Swing
			// throws IllegalArgumentException, the only exception DefaultEditor.propertyChange
			// catches.
			java.util.Date d = (java.util.Date)value;
			if (!d.equals(this.value.getTime()))
			{
				this.value.setTime(d);
				fireStateChanged();
			}
		}
	}

	public class SpinnerNumberModel : AbstractSpinnerModel
	{
		private java.lang.Number stepSize;
		private java.lang.Number value;
		private java.lang.Comparable minimum;
		private java.lang.Comparable maximum;

		/// <summary>
		/// Nothing is checked here, while Swing throws IllegalArgumentException for a null value or
		/// step, or for a value outside minimum and maximum.
		/// </summary>
		public SpinnerNumberModel(java.lang.Number value, java.lang.Comparable minimum, java.lang.Comparable maximum, java.lang.Number stepSize)
		{
			this.value = value;
			this.minimum = minimum;
			this.maximum = maximum;
			this.stepSize = stepSize;
		}

		public SpinnerNumberModel(int value, int minimum, int maximum, int stepSize) : this(java.lang.Integer.valueOf(value), java.lang.Integer.valueOf(minimum), java.lang.Integer.valueOf(maximum), java.lang.Integer.valueOf(stepSize)) { }
		public SpinnerNumberModel(double value, double minimum, double maximum, double stepSize) : this(new java.lang.Double(value), new java.lang.Double(minimum), new java.lang.Double(maximum), new java.lang.Double(stepSize)) { }
		public SpinnerNumberModel() : this(java.lang.Integer.valueOf(0), null, null, java.lang.Integer.valueOf(1)) { }

		/// <summary>
		/// Fires even when the bound is unchanged, while Swing fires only on a change.
		/// </summary>
		public virtual void setMinimum(java.lang.Comparable minimum) { this.minimum = minimum; fireStateChanged(); }
		public virtual java.lang.Comparable getMinimum() => minimum;
		public virtual void setMaximum(java.lang.Comparable maximum) { this.maximum = maximum; fireStateChanged(); }
		public virtual java.lang.Comparable getMaximum() => maximum;

		private object Step(int dir)
		{
			java.lang.Number newValue;
			if (value is java.lang.Float || value is java.lang.Double)
			{
				double v = value.doubleValue() + stepSize.doubleValue() * dir;
				newValue = value is java.lang.Double ? new java.lang.Double(v) : (java.lang.Number)new java.lang.Float((float)v);
			}
			else
			{
				long v = value.longValue() + stepSize.longValue() * dir;
				// Short and Byte values step to an Integer here (Short 5 with step 1 gives Integer
				// 6), while Swing keeps their type.
				newValue = value is java.lang.Long ? java.lang.Long.valueOf(v) : (java.lang.Number)java.lang.Integer.valueOf((int)v);
			}
			if (maximum != null && maximum.compareTo(newValue) < 0) return null;
			if (minimum != null && minimum.compareTo(newValue) > 0) return null;
			return newValue;
		}

		public override object getNextValue() => Step(1);
		public override object getPreviousValue() => Step(-1);
		public override object getValue() => value;

		public override void setValue(object value)
		{
			java.lang.Number n = (java.lang.Number)value;
			if (!n.equals(this.value))
			{
				this.value = n;
				fireStateChanged();
			}
		}
	}

	public class JSpinner : JComponent
	{
		private SpinnerModel model;
		private JComponent editor;
		private readonly List<ChangeListener> listeners = new List<ChangeListener>();
		private readonly ModelListener modelListener;

		public JSpinner(SpinnerModel model)
		{
			modelListener = new ModelListener(this);
			this.model = model;
			model.addChangeListener(modelListener);
			setLayout(new BorderLayout());
			setEditor(createEditor(model));
		}

		public JSpinner() : this(new SpinnerNumberModel()) { }

		public override string getUIClassID() => "SpinnerUI";

		protected internal virtual JComponent createEditor(SpinnerModel model)
		{
			if (model is SpinnerDateModel) return new DateEditor(this);
			if (model is SpinnerNumberModel) return new NumberEditor(this);
			return new DefaultEditor(this);
		}

		public virtual SpinnerModel getModel() => model;

		public virtual void setModel(SpinnerModel model)
		{
			if (model == this.model) return;
			SpinnerModel old = this.model;
			old.removeChangeListener(modelListener);
			this.model = model;
			model.addChangeListener(modelListener);
			firePropertyChange("model", old, model);
			// The editor is always replaced, even one the caller set with setEditor, while Swing
			// keeps an explicitly set editor.
			setEditor(createEditor(model));
			repaint();
		}

		public virtual object getValue() => model.getValue();
		public virtual void setValue(object value) => model.setValue(value);
		public virtual object getNextValue() => model.getNextValue();
		public virtual object getPreviousValue() => model.getPreviousValue();

		public virtual void commitEdit()
		{
			if (editor is DefaultEditor de) de.getTextField().commitEdit();
		}

		public virtual JComponent getEditor() => editor;

		public virtual void setEditor(JComponent editor)
		{
			if (editor == this.editor) return;
			JComponent old = this.editor;
			if (old != null)
			{
				if (old is DefaultEditor oldDe) oldDe.dismiss(this);
				remove(old);
			}
			this.editor = editor;
			add(editor, BorderLayout.CENTER);
			firePropertyChange("editor", old, editor);
			revalidate();
			repaint();
		}

		public virtual void addChangeListener(ChangeListener l) { if (l != null) lock (listeners) listeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (listeners) listeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		private sealed class ModelListener : java.lang.Object, ChangeListener
		{
			private readonly JSpinner spinner;
			internal ModelListener(JSpinner spinner) { this.spinner = spinner; }
			public void stateChanged(ChangeEvent e) => spinner.fireStateChanged();
		}

		public class DefaultEditor : JPanel, ChangeListener, java.beans.PropertyChangeListener, LayoutManager
		{
			private readonly JFormattedTextField ftf;

			public DefaultEditor(JSpinner spinner) : base(null)
			{
				ftf = new JFormattedTextField();
				ftf.setName("Spinner.formattedTextField");
				ftf.setValue(spinner.getValue());
				ftf.addPropertyChangeListener(this);
				ftf.setEditable(false);
				setLayout(this);
				add(ftf);
				spinner.addChangeListener(this);
			}

			internal DefaultEditor(JSpinner spinner, JFormattedTextField.AbstractFormatter formatter) : base(null)
			{
				ftf = new JFormattedTextField(formatter);
				ftf.setName("Spinner.formattedTextField");
				ftf.setValue(spinner.getValue());
				ftf.addPropertyChangeListener(this);
				setLayout(this);
				add(ftf);
				spinner.addChangeListener(this);
			}

			public virtual void dismiss(JSpinner spinner)
			{
				spinner.removeChangeListener(this);
			}

			public virtual JSpinner getSpinner()
			{
				for (Component c = this; c != null; c = c.getParent())
				{
					if (c is JSpinner s) return s;
				}
				return null;
			}

			public virtual JFormattedTextField getTextField() => ftf;

			public virtual void stateChanged(ChangeEvent e)
			{
				JSpinner spinner = (JSpinner)e.getSource();
				ftf.setValue(spinner.getValue());
			}

			public virtual void propertyChange(java.beans.PropertyChangeEvent e)
			{
				JSpinner spinner = getSpinner();
				if (spinner == null) return;
				if (e.getSource() == ftf && e.getPropertyName() == "value")
				{
					object newValue = e.getNewValue();
					// A null value is ignored here, while Swing passes it to the model and, on
					// IllegalArgumentException, restores the last value.
					if (newValue == null) return;
					try
					{
						spinner.setValue(newValue);
					}
					catch (java.lang.IllegalArgumentException)
					{
						ftf.setValue(spinner.getValue());
					}
				}
			}

			public virtual void addLayoutComponent(string name, Component child) { }
			public virtual void removeLayoutComponent(Component child) { }

			public virtual Dimension preferredLayoutSize(Container parent)
			{
				Insets i = parent.getInsets();
				Dimension d = ftf.getPreferredSize();
				return new Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom);
			}

			public virtual Dimension minimumLayoutSize(Container parent)
			{
				Insets i = parent.getInsets();
				Dimension d = ftf.getMinimumSize();
				return new Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom);
			}

			public virtual void layoutContainer(Container parent)
			{
				Insets i = parent.getInsets();
				ftf.setBounds(i.left, i.top, parent.getWidth() - i.left - i.right, parent.getHeight() - i.top - i.bottom);
			}

			public virtual void commitEdit() => ftf.commitEdit();
		}

		public class DateEditor : DefaultEditor
		{
			private readonly java.text.SimpleDateFormat format;

			public DateEditor(JSpinner spinner) : this(spinner, new java.text.SimpleDateFormat()) { }

			public DateEditor(JSpinner spinner, string dateFormatPattern) : this(spinner, new java.text.SimpleDateFormat(dateFormatPattern)) { }

			/// <summary>
			/// Swing throws IllegalArgumentException when the spinner's model is not a
			/// SpinnerDateModel and bounds its formatter by the model's start and end; this stub
			/// does neither.
			/// </summary>
			private DateEditor(JSpinner spinner, java.text.SimpleDateFormat format) : base(spinner, new text.DateFormatter(format))
			{
				this.format = format;
				getTextField().setEditable(true);
			}

			public virtual java.text.SimpleDateFormat getFormat() => format;
			public virtual SpinnerDateModel getModel() => (SpinnerDateModel)getSpinner().getModel();
		}

		public class NumberEditor : DefaultEditor
		{
			private readonly java.text.DecimalFormat format;

			public NumberEditor(JSpinner spinner) : this(spinner, new java.text.DecimalFormat()) { }

			public NumberEditor(JSpinner spinner, string decimalFormatPattern) : this(spinner, new java.text.DecimalFormat(decimalFormatPattern)) { }

			/// <summary>
			/// As in DateEditor, there is no model type check and no formatter bound from the
			/// model's minimum and maximum, unlike Swing.
			/// </summary>
			private NumberEditor(JSpinner spinner, java.text.DecimalFormat format) : base(spinner, new text.NumberFormatter(format))
			{
				this.format = format;
				getTextField().setEditable(true);
			}

			public virtual java.text.DecimalFormat getFormat() => format;
			public virtual SpinnerNumberModel getModel() => (SpinnerNumberModel)getSpinner().getModel();
		}
	}
}
