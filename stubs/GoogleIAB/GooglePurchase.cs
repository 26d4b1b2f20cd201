// Stand-in for the Google in-app billing plug-in's purchase record: the product it is for.
public class GooglePurchase
{
	public string productId;
}
