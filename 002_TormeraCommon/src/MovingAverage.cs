/*
 * Averages the last count integers in a ring buffer, reporting null until count values have
 * arrived.
 */
using System.Linq;

namespace Tormera.Common {
    public class MovingAverage {
        int _size;
        private int[] _lastNValues;
        private bool _valid = false;
        private int currentIndex;

        public MovingAverage(int count) {
            _size = count;
            _lastNValues = new int[_size];
        }

        public double? Current {
            get {
                if (_valid == false)
                    return null;
                else
                    return _lastNValues.Average();
            }
        }

        public void Append(int value) {
            // With count 3, the values 2, 4 and 6 give 4; then 8 overwrites the oldest slot,
            // giving 6. Count must be positive.
            _lastNValues[currentIndex++] = value;
            if (currentIndex >= _size) {
                _valid = true; // reaching the first _size values
                currentIndex = currentIndex % _size;
            }
        }
    }
}
