/// <summary>
/// Bundles two meteors into a two-element array so one tween callback can carry both.
/// </summary>
public class MeteorPair {
	private Meteor[] meteors;
	
	public MeteorPair(Meteor meteor1, Meteor meteor2) {
		meteors = new Meteor[] { meteor1, meteor2 };
	}
	
	public Meteor[] Meteors {
		get {	return meteors;  }
	}
}
