namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The service calls whose replies are cached under a call key. Only ToString() of a value is
	/// used, as the first half of the key (so the member names stand as the saved cache index has
	/// them); FlickrConnector.Calls.cs casts 19 for no key.
	/// </summary>
	internal enum ServiceCall
	{
		yn2NFht8P = 1,
		oAqxekYTg = 2,
		Lk1FxG74T = 3,
		xLNl8ZfkP = 4,
		bLQ0PIeH2 = 5,
		qHaEuR6ag = 6,
		EY5oQLjdS = 7,
		u6UJJALSQ = 8,
		PhotoContext = 9,
		u5wIqb7gr = 10,
		WUB29D7Gt = 11,
		SPa1SoEDp = 12,
		tQS0fpPIq = 13,
		ContactsPhotos = 15
	}
}
