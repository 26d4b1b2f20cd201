// Stand-in for the Google in-app billing plug-in's product info: the product it describes.
public class GoogleSkuInfo
{
}
