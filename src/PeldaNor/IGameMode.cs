/*
 * A game mode supplies the ISystem list to run and its configuration.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public interface IGameMode {
        List<ISystem> GetSystems();

        IGameModeConfiguration Configuration { get; }
    }
}
