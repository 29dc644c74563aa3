/*
 * Holds a flat set of named string settings in one mutable object, with no logic beyond storing
 * and returning values. Each private field is paired with a public property whose getter returns
 * that field and whose setter overwrites it, so a value goes in through a setter and comes back
 * out unchanged through the matching getter. Nothing is parsed, trimmed, validated or defaulted
 * here: every value is null when the object is built and afterwards is exactly the string last
 * assigned. Many settings come in indexed runs, eight numbered 0 through 7 and one run of sixteen
 * numbered 0 through 15, and there is no shared state or required call order between any of them.
 */
namespace iEdge4.config
{
    /// <summary>
    /// The class has only the implicit public parameterless constructor, so an instance is made
    /// with new Config() and then filled one property at a time, for example through an object
    /// initializer. Every property is public for both reading and writing, so any holder of a
    /// reference can change any setting. Two holders of the same instance see each other's writes,
    /// because the values live in this single object.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Backing store for the properties below, one string per setting. No field has an
        /// initializer, so each is null until its setter runs. This first block holds single,
        /// unindexed settings, and each is read and written only through the property of the
        /// matching name.
        /// </summary>
        private string _magic;
        private string _report;
        private string _ctrl;
        private string _eui;
        private string _loraeui;
        private string _loraapp;
        private string _lorakey;
        private string _loragroup;
        private string _loractrl;
        private string _loraacklmt;
        private string _loraackdly;
        private string _loranbtrans;
        private string _lora_tx;
        private string _lora_rx;
        private string _lora_flags;
        private string _resetmodule;
        private string _resetsystem;
        private string _publish;
        private string _subscribe;
        private string _musr;
        private string _mpwd;
        private string _mcid;
        private string _dns;
        private string _port;
        private string _url;
        private string _band;
        private string _apn;
        private string _ssid;
        private string _wpwd;
        /// <summary>
        /// From here through the PID fields, settings come in runs of eight, one run per prefix,
        /// with suffixes 0 to 7. The suffix only selects a separate field, and nothing links
        /// _cycle_2 with _type_2 or _power_2. Any pairing by index is up to the code that reads
        /// them.
        /// </summary>
        private string _cycle_0;
        private string _cycle_1;
        private string _cycle_2;
        private string _cycle_3;
        private string _cycle_4;
        private string _cycle_5;
        private string _cycle_6;
        private string _cycle_7;
        private string _type_0;
        private string _type_1;
        private string _type_2;
        private string _type_3;
        private string _type_4;
        private string _type_5;
        private string _type_6;
        private string _type_7;
        private string _power_0;
        private string _power_1;
        private string _power_2;
        private string _power_3;
        private string _power_4;
        private string _power_5;
        private string _power_6;
        private string _power_7;
        private string _periodic_0;
        private string _periodic_1;
        private string _periodic_2;
        private string _periodic_3;
        private string _periodic_4;
        private string _periodic_5;
        private string _periodic_6;
        private string _periodic_7;
        private string _io_0;
        private string _io_1;
        private string _io_2;
        private string _io_3;
        private string _io_4;
        private string _io_5;
        private string _io_6;
        private string _io_7;
        private string _srsv_0;
        private string _srsv_1;
        private string _srsv_2;
        private string _srsv_3;
        private string _srsv_4;
        private string _srsv_5;
        private string _srsv_6;
        private string _srsv_7;
        private string _arg_0;
        private string _arg_1;
        private string _arg_2;
        private string _arg_3;
        private string _arg_4;
        private string _arg_5;
        private string _arg_6;
        private string _arg_7;
        private string _pid_0;
        private string _pid_1;
        private string _pid_2;
        private string _pid_3;
        private string _pid_4;
        private string _pid_5;
        private string _pid_6;
        private string _pid_7;
        /// <summary>
        /// Six runs, THW0 through THW5, of eight entries each form a six-by-eight grid addressed by
        /// the two digits in the name: the first digit picks the run and the second the slot, so
        /// _thw4_6 is run 4, slot 6. The grid exists only in the names. There is no array behind
        /// it, so no loop can walk it without naming each member.
        /// </summary>
        private string _thw0_0;
        private string _thw0_1;
        private string _thw0_2;
        private string _thw0_3;
        private string _thw0_4;
        private string _thw0_5;
        private string _thw0_6;
        private string _thw0_7;
        private string _thw1_0;
        private string _thw1_1;
        private string _thw1_2;
        private string _thw1_3;
        private string _thw1_4;
        private string _thw1_5;
        private string _thw1_6;
        private string _thw1_7;
        private string _thw2_0;
        private string _thw2_1;
        private string _thw2_2;
        private string _thw2_3;
        private string _thw2_4;
        private string _thw2_5;
        private string _thw2_6;
        private string _thw2_7;
        private string _thw3_0;
        private string _thw3_1;
        private string _thw3_2;
        private string _thw3_3;
        private string _thw3_4;
        private string _thw3_5;
        private string _thw3_6;
        private string _thw3_7;
        private string _thw4_0;
        private string _thw4_1;
        private string _thw4_2;
        private string _thw4_3;
        private string _thw4_4;
        private string _thw4_5;
        private string _thw4_6;
        private string _thw4_7;
        private string _thw5_0;
        private string _thw5_1;
        private string _thw5_2;
        private string _thw5_3;
        private string _thw5_4;
        private string _thw5_5;
        private string _thw5_6;
        private string _thw5_7;
        /// <summary>
        /// One run of eight, using the same 0 to 7 suffix scheme as the runs above. Like every
        /// field here it is held as text, so content keeps the exact form it was assigned in: "5"
        /// and "05" remain two different values.
        /// </summary>
        private string _thld_0;
        private string _thld_1;
        private string _thld_2;
        private string _thld_3;
        private string _thld_4;
        private string _thld_5;
        private string _thld_6;
        private string _thld_7;
        /// <summary>
        /// Three runs, D0 to D2, of eight entries each, named with the same run-then-slot pattern
        /// as the THW grid, so _d2_0 is run 2, slot 0.
        /// </summary>
        private string _d0_0;
        private string _d0_1;
        private string _d0_2;
        private string _d0_3;
        private string _d0_4;
        private string _d0_5;
        private string _d0_6;
        private string _d0_7;
        private string _d1_0;
        private string _d1_1;
        private string _d1_2;
        private string _d1_3;
        private string _d1_4;
        private string _d1_5;
        private string _d1_6;
        private string _d1_7;
        private string _d2_0;
        private string _d2_1;
        private string _d2_2;
        private string _d2_3;
        private string _d2_4;
        private string _d2_5;
        private string _d2_6;
        private string _d2_7;
        /// <summary>
        /// This is the only run that goes past slot 7: it has sixteen entries, with suffixes 0
        /// through 15. A loop bound of 8 copied from the other runs would reach only ROM_0 to ROM_7
        /// and never touch ROM_8 to ROM_15.
        /// </summary>
        private string _rom_0;
        private string _rom_1;
        private string _rom_2;
        private string _rom_3;
        private string _rom_4;
        private string _rom_5;
        private string _rom_6;
        private string _rom_7;
        private string _rom_8;
        private string _rom_9;
        private string _rom_10;
        private string _rom_11;
        private string _rom_12;
        private string _rom_13;
        private string _rom_14;
        private string _rom_15;
        /// <summary>
        /// A single setting stored after the indexed runs; nothing in the code ties it to any of
        /// them.
        /// </summary>
        private string _position;

        /// <summary>
        /// Every property from here on has the same shape: the getter returns its own backing
        /// field, and the setter replaces that field with value, with no checks or side effects.
        /// Assigning null or an empty string is accepted as is, and a later read returns that same
        /// null or empty string, not a default.
        /// </summary>
        public string Magic
        {
            get => _magic;
            set => _magic = value;
        }

        public string Report
        {
            get => _report;
            set => _report = value;
        }

        /// <summary>
        /// Property and field names differ only in case and the leading underscore, so CTRL maps to
        /// _ctrl. When adding a setting, the getter and setter must both name the same new field.
        /// Otherwise a value written through one property would be read back through another.
        /// </summary>
        public string CTRL
        {
            get => _ctrl;
            set => _ctrl = value;
        }

        public string EUI
        {
            get => _eui;
            set => _eui = value;
        }

        /// <summary>
        /// Most LoRa-prefixed properties map to the same name in lower case with an underscore,
        /// such as LoRaEUI to _loraeui. LoRaTX, LoRaRX and LoRaFlags instead map to fields with an
        /// extra underscore (_lora_tx, _lora_rx, _lora_flags), so a field name cannot always be
        /// derived from its property name by lower-casing alone.
        /// </summary>
        public string LoRaEUI
        {
            get => _loraeui;
            set => _loraeui = value;
        }

        public string LoRaAPP
        {
            get => _loraapp;
            set => _loraapp = value;
        }

        public string LoRaKey
        {
            get => _lorakey;
            set => _lorakey = value;
        }

        public string LoRaGroup
        {
            get => _loragroup;
            set => _loragroup = value;
        }

        public string LoRaCtrl
        {
            get => _loractrl;
            set => _loractrl = value;
        }

        public string LoRaAckLmt
        {
            get => _loraacklmt;
            set => _loraacklmt = value;
        }

        public string LoRaAckDly
        {
            get => _loraackdly;
            set => _loraackdly = value;
        }

        public string LoRaNBTrans
        {
            get => _loranbtrans;
            set => _loranbtrans = value;
        }

        public string LoRaTX
        {
            get => _lora_tx;
            set => _lora_tx = value;
        }

        public string LoRaRX
        {
            get => _lora_rx;
            set => _lora_rx = value;
        }

        public string LoRaFlags
        {
            get => _lora_flags;
            set => _lora_flags = value;
        }

        /// <summary>
        /// Writing this property only stores the string; no action runs when it is set. Anything
        /// that should happen in response to a new value has to be done by the caller after the
        /// assignment, and the same holds for ResetSystem below.
        /// </summary>
        public string ResetModule
        {
            get => _resetmodule;
            set => _resetmodule = value;
        }

        public string ResetSystem
        {
            get => _resetsystem;
            set => _resetsystem = value;
        }

        public string Publish
        {
            get => _publish;
            set => _publish = value;
        }

        public string Subscribe
        {
            get => _subscribe;
            set => _subscribe = value;
        }

        public string MUSR
        {
            get => _musr;
            set => _musr = value;
        }

        public string MPWD
        {
            get => _mpwd;
            set => _mpwd = value;
        }

        public string MCID
        {
            get => _mcid;
            set => _mcid = value;
        }

        public string DNS
        {
            get => _dns;
            set => _dns = value;
        }

        /// <summary>
        /// Port is a string, not a number: a value such as "8080" is stored as those four
        /// characters. Converting it to an integer, and handling failure on text like "80a", is
        /// left to whoever reads it, since the setter accepts either without complaint.
        /// </summary>
        public string Port
        {
            get => _port;
            set => _port = value;
        }

        public string URL
        {
            get => _url;
            set => _url = value;
        }

        public string BAND
        {
            get => _band;
            set => _band = value;
        }

        public string APN
        {
            get => _apn;
            set => _apn = value;
        }

        public string SSID
        {
            get => _ssid;
            set => _ssid = value;
        }

        public string WPWD
        {
            get => _wpwd;
            set => _wpwd = value;
        }

        /// <summary>
        /// The indexed settings are separate properties rather than an indexer. Choosing one by a
        /// runtime index therefore needs a switch or reflection in the caller, and Cycle_0 to
        /// Cycle_7 each read and write only their own field.
        /// </summary>
        public string Cycle_0
        {
            get => _cycle_0;
            set => _cycle_0 = value;
        }

        public string Cycle_1
        {
            get => _cycle_1;
            set => _cycle_1 = value;
        }

        public string Cycle_2
        {
            get => _cycle_2;
            set => _cycle_2 = value;
        }

        public string Cycle_3
        {
            get => _cycle_3;
            set => _cycle_3 = value;
        }

        public string Cycle_4
        {
            get => _cycle_4;
            set => _cycle_4 = value;
        }

        public string Cycle_5
        {
            get => _cycle_5;
            set => _cycle_5 = value;
        }

        public string Cycle_6
        {
            get => _cycle_6;
            set => _cycle_6 = value;
        }

        public string Cycle_7
        {
            get => _cycle_7;
            set => _cycle_7 = value;
        }

        public string Type_0
        {
            get => _type_0;
            set => _type_0 = value;
        }

        public string Type_1
        {
            get => _type_1;
            set => _type_1 = value;
        }

        public string Type_2
        {
            get => _type_2;
            set => _type_2 = value;
        }

        public string Type_3
        {
            get => _type_3;
            set => _type_3 = value;
        }

        public string Type_4
        {
            get => _type_4;
            set => _type_4 = value;
        }

        public string Type_5
        {
            get => _type_5;
            set => _type_5 = value;
        }

        public string Type_6
        {
            get => _type_6;
            set => _type_6 = value;
        }

        public string Type_7
        {
            get => _type_7;
            set => _type_7 = value;
        }

        public string Power_0
        {
            get => _power_0;
            set => _power_0 = value;
        }

        public string Power_1
        {
            get => _power_1;
            set => _power_1 = value;
        }

        public string Power_2
        {
            get => _power_2;
            set => _power_2 = value;
        }

        public string Power_3
        {
            get => _power_3;
            set => _power_3 = value;
        }

        public string Power_4
        {
            get => _power_4;
            set => _power_4 = value;
        }

        public string Power_5
        {
            get => _power_5;
            set => _power_5 = value;
        }

        public string Power_6
        {
            get => _power_6;
            set => _power_6 = value;
        }

        public string Power_7
        {
            get => _power_7;
            set => _power_7 = value;
        }

        /// <summary>
        /// Setting Periodic_0 leaves Periodic_1 to Periodic_7 untouched. Each indexed value must be
        /// assigned on its own, and any that are never assigned stay null.
        /// </summary>
        public string Periodic_0
        {
            get => _periodic_0;
            set => _periodic_0 = value;
        }

        public string Periodic_1
        {
            get => _periodic_1;
            set => _periodic_1 = value;
        }

        public string Periodic_2
        {
            get => _periodic_2;
            set => _periodic_2 = value;
        }

        public string Periodic_3
        {
            get => _periodic_3;
            set => _periodic_3 = value;
        }

        public string Periodic_4
        {
            get => _periodic_4;
            set => _periodic_4 = value;
        }

        public string Periodic_5
        {
            get => _periodic_5;
            set => _periodic_5 = value;
        }

        public string Periodic_6
        {
            get => _periodic_6;
            set => _periodic_6 = value;
        }

        public string Periodic_7
        {
            get => _periodic_7;
            set => _periodic_7 = value;
        }

        /// <summary>
        /// Strings in .NET are immutable, so after a value is stored here, nothing the caller does
        /// to its own variables changes what IO_n returns; only a new assignment to the property
        /// does.
        /// </summary>
        public string IO_0
        {
            get => _io_0;
            set => _io_0 = value;
        }

        public string IO_1
        {
            get => _io_1;
            set => _io_1 = value;
        }

        public string IO_2
        {
            get => _io_2;
            set => _io_2 = value;
        }

        public string IO_3
        {
            get => _io_3;
            set => _io_3 = value;
        }


        public string IO_4
        {
            get => _io_4;
            set => _io_4 = value;
        }

        public string IO_5
        {
            get => _io_5;
            set => _io_5 = value;
        }

        public string IO_6
        {
            get => _io_6;
            set => _io_6 = value;
        }

        public string IO_7
        {
            get => _io_7;
            set => _io_7 = value;
        }

        /// <summary>
        /// SRSV_0 to SRSV_7 follow the same one-field-per-property pattern; a value set on one slot
        /// is never visible through another.
        /// </summary>
        public string SRSV_0
        {
            get => _srsv_0;
            set => _srsv_0 = value;
        }

        public string SRSV_1
        {
            get => _srsv_1;
            set => _srsv_1 = value;
        }

        public string SRSV_2
        {
            get => _srsv_2;
            set => _srsv_2 = value;
        }

        public string SRSV_3
        {
            get => _srsv_3;
            set => _srsv_3 = value;
        }

        public string SRSV_4
        {
            get => _srsv_4;
            set => _srsv_4 = value;
        }

        public string SRSV_5
        {
            get => _srsv_5;
            set => _srsv_5 = value;
        }

        public string SRSV_6
        {
            get => _srsv_6;
            set => _srsv_6 = value;
        }

        public string SRSV_7
        {
            get => _srsv_7;
            set => _srsv_7 = value;
        }

        /// <summary>
        /// ARG_0 to ARG_7 hold text of any length, since nothing here limits or truncates what is
        /// assigned, and a value of any size is kept whole.
        /// </summary>
        public string ARG_0
        {
            get => _arg_0;
            set => _arg_0 = value;
        }

        public string ARG_1
        {
            get => _arg_1;
            set => _arg_1 = value;
        }

        public string ARG_2
        {
            get => _arg_2;
            set => _arg_2 = value;
        }

        public string ARG_3
        {
            get => _arg_3;
            set => _arg_3 = value;
        }

        public string ARG_4
        {
            get => _arg_4;
            set => _arg_4 = value;
        }

        public string ARG_5
        {
            get => _arg_5;
            set => _arg_5 = value;
        }

        public string ARG_6
        {
            get => _arg_6;
            set => _arg_6 = value;
        }

        public string ARG_7
        {
            get => _arg_7;
            set => _arg_7 = value;
        }

        public string PID_0
        {
            get => _pid_0;
            set => _pid_0 = value;
        }

        public string PID_1
        {
            get => _pid_1;
            set => _pid_1 = value;
        }

        public string PID_2
        {
            get => _pid_2;
            set => _pid_2 = value;
        }

        public string PID_3
        {
            get => _pid_3;
            set => _pid_3 = value;
        }

        public string PID_4
        {
            get => _pid_4;
            set => _pid_4 = value;
        }

        public string PID_5
        {
            get => _pid_5;
            set => _pid_5 = value;
        }

        public string PID_6
        {
            get => _pid_6;
            set => _pid_6 = value;
        }

        public string PID_7
        {
            get => _pid_7;
            set => _pid_7 = value;
        }

        /// <summary>
        /// In name order the grid runs THW0_0 to THW0_7, then THW1_0 and onward to THW5_7. A caller
        /// that builds property names from two indexes, such as run 3 and slot 1 giving THW3_1,
        /// depends on exactly this spelling, with no padding on either digit.
        /// </summary>
        public string THW0_0
        {
            get => _thw0_0;
            set => _thw0_0 = value;
        }

        public string THW0_1
        {
            get => _thw0_1;
            set => _thw0_1 = value;
        }

        public string THW0_2
        {
            get => _thw0_2;
            set => _thw0_2 = value;
        }

        public string THW0_3
        {
            get => _thw0_3;
            set => _thw0_3 = value;
        }

        public string THW0_4
        {
            get => _thw0_4;
            set => _thw0_4 = value;
        }

        public string THW0_5
        {
            get => _thw0_5;
            set => _thw0_5 = value;
        }

        public string THW0_6
        {
            get => _thw0_6;
            set => _thw0_6 = value;
        }

        public string THW0_7
        {
            get => _thw0_7;
            set => _thw0_7 = value;
        }

        public string THW1_0
        {
            get => _thw1_0;
            set => _thw1_0 = value;
        }

        public string THW1_1
        {
            get => _thw1_1;
            set => _thw1_1 = value;
        }

        public string THW1_2
        {
            get => _thw1_2;
            set => _thw1_2 = value;
        }

        public string THW1_3
        {
            get => _thw1_3;
            set => _thw1_3 = value;
        }

        public string THW1_4
        {
            get => _thw1_4;
            set => _thw1_4 = value;
        }

        public string THW1_5
        {
            get => _thw1_5;
            set => _thw1_5 = value;
        }


        public string THW1_6
        {
            get => _thw1_6;
            set => _thw1_6 = value;
        }

        public string THW1_7
        {
            get => _thw1_7;
            set => _thw1_7 = value;
        }

        public string THW2_0
        {
            get => _thw2_0;
            set => _thw2_0 = value;
        }

        public string THW2_1
        {
            get => _thw2_1;
            set => _thw2_1 = value;
        }

        public string THW2_2
        {
            get => _thw2_2;
            set => _thw2_2 = value;
        }

        public string THW2_3
        {
            get => _thw2_3;
            set => _thw2_3 = value;
        }

        public string THW2_4
        {
            get => _thw2_4;
            set => _thw2_4 = value;
        }

        public string THW2_5
        {
            get => _thw2_5;
            set => _thw2_5 = value;
        }

        public string THW2_6
        {
            get => _thw2_6;
            set => _thw2_6 = value;
        }

        public string THW2_7
        {
            get => _thw2_7;
            set => _thw2_7 = value;
        }

        public string THW3_0
        {
            get => _thw3_0;
            set => _thw3_0 = value;
        }

        public string THW3_1
        {
            get => _thw3_1;
            set => _thw3_1 = value;
        }

        public string THW3_2
        {
            get => _thw3_2;
            set => _thw3_2 = value;
        }

        public string THW3_3
        {
            get => _thw3_3;
            set => _thw3_3 = value;
        }

        public string THW3_4
        {
            get => _thw3_4;
            set => _thw3_4 = value;
        }

        public string THW3_5
        {
            get => _thw3_5;
            set => _thw3_5 = value;
        }

        public string THW3_6
        {
            get => _thw3_6;
            set => _thw3_6 = value;
        }

        public string THW3_7
        {
            get => _thw3_7;
            set => _thw3_7 = value;
        }

        public string THW4_0
        {
            get => _thw4_0;
            set => _thw4_0 = value;
        }

        public string THW4_1
        {
            get => _thw4_1;
            set => _thw4_1 = value;
        }

        public string THW4_2
        {
            get => _thw4_2;
            set => _thw4_2 = value;
        }

        public string THW4_3
        {
            get => _thw4_3;
            set => _thw4_3 = value;
        }

        public string THW4_4
        {
            get => _thw4_4;
            set => _thw4_4 = value;
        }

        public string THW4_5
        {
            get => _thw4_5;
            set => _thw4_5 = value;
        }

        public string THW4_6
        {
            get => _thw4_6;
            set => _thw4_6 = value;
        }

        public string THW4_7
        {
            get => _thw4_7;
            set => _thw4_7 = value;
        }

        public string THW5_0
        {
            get => _thw5_0;
            set => _thw5_0 = value;
        }

        public string THW5_1
        {
            get => _thw5_1;
            set => _thw5_1 = value;
        }

        public string THW5_2
        {
            get => _thw5_2;
            set => _thw5_2 = value;
        }

        public string THW5_3
        {
            get => _thw5_3;
            set => _thw5_3 = value;
        }

        public string THW5_4
        {
            get => _thw5_4;
            set => _thw5_4 = value;
        }

        public string THW5_5
        {
            get => _thw5_5;
            set => _thw5_5 = value;
        }

        public string THW5_6
        {
            get => _thw5_6;
            set => _thw5_6 = value;
        }

        public string THW5_7
        {
            get => _thw5_7;
            set => _thw5_7 = value;
        }

        public string THLD_0
        {
            get => _thld_0;
            set => _thld_0 = value;
        }

        public string THLD_1
        {
            get => _thld_1;
            set => _thld_1 = value;
        }

        public string THLD_2
        {
            get => _thld_2;
            set => _thld_2 = value;
        }

        public string THLD_3
        {
            get => _thld_3;
            set => _thld_3 = value;
        }

        public string THLD_4
        {
            get => _thld_4;
            set => _thld_4 = value;
        }

        public string THLD_5
        {
            get => _thld_5;
            set => _thld_5 = value;
        }

        public string THLD_6
        {
            get => _thld_6;
            set => _thld_6 = value;
        }

        public string THLD_7
        {
            get => _thld_7;
            set => _thld_7 = value;
        }

        /// <summary>
        /// D0, D1 and D2 each have their own eight properties. D1_4 and D2_4 share a slot number
        /// only in their names and are stored in different fields.
        /// </summary>
        public string D0_0
        {
            get => _d0_0;
            set => _d0_0 = value;
        }

        public string D0_1
        {
            get => _d0_1;
            set => _d0_1 = value;
        }

        public string D0_2
        {
            get => _d0_2;
            set => _d0_2 = value;
        }

        public string D0_3
        {
            get => _d0_3;
            set => _d0_3 = value;
        }

        public string D0_4
        {
            get => _d0_4;
            set => _d0_4 = value;
        }

        public string D0_5
        {
            get => _d0_5;
            set => _d0_5 = value;
        }

        public string D0_6
        {
            get => _d0_6;
            set => _d0_6 = value;
        }

        public string D0_7
        {
            get => _d0_7;
            set => _d0_7 = value;
        }

        public string D1_0
        {
            get => _d1_0;
            set => _d1_0 = value;
        }

        public string D1_1
        {
            get => _d1_1;
            set => _d1_1 = value;
        }

        public string D1_2
        {
            get => _d1_2;
            set => _d1_2 = value;
        }

        public string D1_3
        {
            get => _d1_3;
            set => _d1_3 = value;
        }

        public string D1_4
        {
            get => _d1_4;
            set => _d1_4 = value;
        }

        public string D1_5
        {
            get => _d1_5;
            set => _d1_5 = value;
        }

        public string D1_6
        {
            get => _d1_6;
            set => _d1_6 = value;
        }

        public string D1_7
        {
            get => _d1_7;
            set => _d1_7 = value;
        }

        public string D2_0
        {
            get => _d2_0;
            set => _d2_0 = value;
        }

        public string D2_1
        {
            get => _d2_1;
            set => _d2_1 = value;
        }

        public string D2_2
        {
            get => _d2_2;
            set => _d2_2 = value;
        }

        public string D2_3
        {
            get => _d2_3;
            set => _d2_3 = value;
        }

        public string D2_4
        {
            get => _d2_4;
            set => _d2_4 = value;
        }

        public string D2_5
        {
            get => _d2_5;
            set => _d2_5 = value;
        }

        public string D2_6
        {
            get => _d2_6;
            set => _d2_6 = value;
        }

        public string D2_7
        {
            get => _d2_7;
            set => _d2_7 = value;
        }

        /// <summary>
        /// ROM_0 to ROM_15 each map to their own field. In plain ordinal text order the two-digit
        /// suffixes sort among the single digits, so an alphabetical list of these names reads
        /// ROM_0, ROM_1, ROM_10 through ROM_15, then ROM_2, instead of numeric order.
        /// </summary>
        public string ROM_0
        {
            get => _rom_0;
            set => _rom_0 = value;
        }

        public string ROM_1
        {
            get => _rom_1;
            set => _rom_1 = value;
        }

        public string ROM_2
        {
            get => _rom_2;
            set => _rom_2 = value;
        }

        public string ROM_3
        {
            get => _rom_3;
            set => _rom_3 = value;
        }

        public string ROM_4
        {
            get => _rom_4;
            set => _rom_4 = value;
        }

        public string ROM_5
        {
            get => _rom_5;
            set => _rom_5 = value;
        }

        public string ROM_6
        {
            get => _rom_6;
            set => _rom_6 = value;
        }

        public string ROM_7
        {
            get => _rom_7;
            set => _rom_7 = value;
        }

        public string ROM_8
        {
            get => _rom_8;
            set => _rom_8 = value;
        }

        public string ROM_9
        {
            get => _rom_9;
            set => _rom_9 = value;
        }

        public string ROM_10
        {
            get => _rom_10;
            set => _rom_10 = value;
        }

        public string ROM_11
        {
            get => _rom_11;
            set => _rom_11 = value;
        }

        public string ROM_12
        {
            get => _rom_12;
            set => _rom_12 = value;
        }

        public string ROM_13
        {
            get => _rom_13;
            set => _rom_13 = value;
        }

        public string ROM_14
        {
            get => _rom_14;
            set => _rom_14 = value;
        }

        public string ROM_15
        {
            get => _rom_15;
            set => _rom_15 = value;
        }

        /// <summary>
        /// Last setting in the class. Like all the others it starts as null, is replaced whole on
        /// each assignment, and returns the last value written.
        /// </summary>
        public string Position
        {
            get => _position;
            set => _position = value;
        }
    }
}
