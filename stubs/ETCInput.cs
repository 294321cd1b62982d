// Stand-in for the Easy Touch Controls asset's ETCInput: no touch screen here, so the on-screen joystick's axes are 0.
public static class ETCInput {
	public static float GetAxis(string axisName) { return 0; }
}
