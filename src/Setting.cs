/*
 * Plain holder for a setting's name, description and value type.
 */
using System;

namespace PostProcessorAddon.RobotLanguages
{
    public class Setting : ISetting
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; }
    }
}
