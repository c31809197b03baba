public static class Tween {

	// Smooth start and stop over t in [0, 1].
	public static float EaseInOut(float t) {
		return t * t * (3f - 2f * t);
	}
}
