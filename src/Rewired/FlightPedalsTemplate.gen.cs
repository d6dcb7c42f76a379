using Rewired;
using UnityEngine;

#pragma warning disable 0219

namespace Rewired {
    /// <summary>
    /// Controller Template: FlightPedals
    /// Represents a set of flight pedals.
    /// </summary>
    public interface IFlightPedalsTemplate : IControllerTemplate {
    
        /// <summary>
        /// The three axes are the left pedal, the right pedal and the slide, each read through the
        /// template.
        /// </summary>
        IControllerTemplateAxis leftPedal { get; }
    
        IControllerTemplateAxis rightPedal { get; }
    
        IControllerTemplateAxis slide { get; }
    }
}

#pragma warning restore 0219
