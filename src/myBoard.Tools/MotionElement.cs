/*
 * Holds one animated value: a name, a start and end, a current value, and a list of step values
 * that other code fills in; it stores this state and computes nothing itself.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Effects;
namespace myBoard.Tools
{
    public class MotionElement
    {
        private double _StartValue;
        private double _EndValue;
        private double _CurrentValue;
        private List<double> _Steps;
        private string _Name;
        public double StartValue
        {
            get
            {
                return _StartValue;
            }
            set
            {
                _StartValue = value;
                // Assigning a start also moves the current value to it, so setting StartValue
                // again rewinds the element.
                _CurrentValue = value;
            }

        }
        public double EndValue
        {
            get
            {
                return _EndValue;
            }
            set
            {
                _EndValue = value;
            }
        }
        public double CurrentValue
        {
            get
            {
                return _CurrentValue;
            }
            set
            {
                _CurrentValue = value;
            }
        }
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public List<double> Steps
        {
            get
            {
                return _Steps;
            }
            set
            {
                _Steps = value;
            }
        }
        public MotionElement(string name, double start, double end)
        {
            _Name = name;
            // The field is set directly, bypassing the StartValue setter, so CurrentValue stays at
            // its default of 0 until StartValue or CurrentValue is assigned.
            _StartValue = start;
            _EndValue = end;
            // Steps starts empty; the Steps setter can replace the whole list.
            _Steps = new List<double>();
        }
    }
}
