// Stand-in for the third-party RangeSlider control, which no registry serves: a slider with a
// left and a right thumb between 0 and MaxValue; the right thumb stays at MaxValue until it is
// set. Setting a thumb's value raises its event.
using System;
using Android.Content;
using Android.Views;

namespace RangeSlider
{
    public class RangeSliderView : View
    {
        private float _leftValue;
        private float? _rightValue;

        public RangeSliderView(Context context, int minValue, int maxValue, int step)
            : base(context)
        {
            MaxValue = maxValue;
        }

        public event Action<float> LeftValueChanged;
        public event Action<float> RightValueChanged;

        public float MaxValue { get; set; }

        public float LeftValue
        {
            get { return _leftValue; }
            set
            {
                _leftValue = value;
                if (LeftValueChanged != null)
                    LeftValueChanged(value);
            }
        }

        public float RightValue
        {
            get { return _rightValue ?? MaxValue; }
            set
            {
                _rightValue = value;
                if (RightValueChanged != null)
                    RightValueChanged(value);
            }
        }
    }
}
