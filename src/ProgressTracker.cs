/// <summary>
/// Holds a current and a maximum progress value as floats. The maximum defaults to 100 and the
/// current value to 0, and neither setter checks the current value against the maximum.
/// </summary>
internal sealed class ProgressTracker {

	private float _currentValue;
	private float _maximumValue = 100F;

	public ProgressTracker() { }

	public ProgressTracker(float maximumValue) {
		this._maximumValue = maximumValue;
		this._currentValue = 0;
	}

	public ProgressTracker(float maximumValue, float currentValue) {
		this._maximumValue = maximumValue;
		this._currentValue = currentValue;
	}

	public float GetMaximumValue() {
		return _maximumValue;
	}

	public void SetMaximumValue(float value) {
		_maximumValue = value;
	}

	public float GetCurrentValue() {
		return _currentValue;
	}

	public void SetCurrentValue(float value) {
		_currentValue = value;
	}

}
