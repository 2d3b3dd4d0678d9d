/*
 * Four mission locations with explicit integer values from 0 to 3.
 */
namespace PeldaNor {
    public enum MissionLocation {
        AdamanBlueQuadrant = 0,
        HopaGreen = 1,
        KhanoDarkness = 2,
        OmniaRedSystem =3
    }
}
