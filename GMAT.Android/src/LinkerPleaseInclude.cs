/*
 * Refers in code to the events and properties of Android widgets and of the .NET binding
 * interfaces, so the Xamarin linker keeps members that data binding reaches only through
 * reflection. The lambdas do not matter for their runtime effects, such as toggling a checkbox or
 * running a command. Each one exists so that the member it reads, writes or subscribes to stays
 * referenced.
 */
using System;

using Android.Widget;
using Android.Views;
using System.Collections.Specialized;
using System.Windows.Input;

namespace GMAT.Android
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            button.Click += (s, e) => button.Text = button.Text + "";
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange +=
                (sender, args) => checkBox.Checked = !checkBox.Checked;
        }

        public void Include(View view)
        {
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription + "";
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) => text.Text = text.Text + "";
            // Setting Hint outside any event handler references both the property's getter and its
            // setter.
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress + 1;
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // The string is built only so that every property of the event arguments is read.
                var data = string.Format("{0}{1}{2}{3}{4}",
                                         e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
            };
        }

        public void Include(ICommand command)
        {
            // Calling both CanExecute and Execute keeps every member of ICommand referenced.
            command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
        }
    }
}
