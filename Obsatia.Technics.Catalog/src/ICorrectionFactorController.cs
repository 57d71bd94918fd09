/*
 * Contract computing a correction factor from supply, return and room temperatures.
 */
namespace Obsatia.Technics.Catalog
{
	public interface ICorrectionFactorController
	{
        double getCorrectionFactor(double supplyTemp, double returnTemp, double roomTemp);
	}
}
