namespace PeldaNor
{
    // Defines ship prefab, loadout and ai configuration type

    public class AiShipConfiguration<T> where T : AiConfiguration
    {
        public Ship prefab;
        public ShipLoadout loadout;
        public T aiConfiguration;
    }
}
