/*
 * Defines the numeric codes shared by the event-file reader: fault and device identifiers,
 * log-record type letters, operating modes, edge types, data rates, and parameter indices for the
 * system, stimulator, streamer, LED, radio, file and motion-sensor zones. Most enums number their
 * members implicitly from zero, so a member's value is its position, and moving, inserting or
 * deleting a member renumbers every member after it. LogRecordFormats uses character codes
 * instead, each paired with a Description text.
 */
using FileViewer.Constants;
using System;
using System.ComponentModel;
using System.IO;

namespace Event_File_Reader_9_0
{
    /// <summary>
    /// Values are explicit, 0 to 3, so reordering the members does not change them.
    /// </summary>
    internal enum RecordingFaultTypes
    {
        FaultDmaStalled = 0,
        FaultSdCardTooSlow = 1,
        FaultDmaMisaligned = 2,
        FaultMotStalled = 3
    }

    /// <summary>
    /// Empty is 0, the default of the type, so an unset field reads as Empty; the rest run 1 to 14,
    /// e.g. FileIndex is 1 and GyroscopeRange is 14.
    /// </summary>
    internal enum FileStartParams
    {
        Empty = 0,
        FileIndex,
        NumberOfChannels,
        SamplingPeriod,
        AdcResolution,
        HighPassFilter,
        LowPassFilter,
        NeuralDataSigned,
        NumberOfNeuralBits,
        AudioSamplingRate,
        AudioGain,
        AudioDataSigned,
        NumberOfAudioBits,
        AccelerometerRange,
        GyroscopeRange
    }

    /// <summary>
    /// Indices run 0 to 24 with no gaps, e.g. Password is 9 and MaximumNumberOfFiles is 24.
    /// </summary>
    internal enum FileZone
    {
        FlashFileSize = 0,
        NumberOfFiles,
        LastFileWritten,
        FileNameRoot,
        Reserved,
        NumberOfFilesToRecord,
        AdminFileSize,
        AdminLocation,
        AdminFreeSpace,
        Password,
        BlocktablePtr,
        BlocktableSize,
        FlashDataPtr,
        NandWritePtr,
        NandReadPtr,
        NandWriteBufferSize,
        NandReadBufferSize,
        EraseBusy,
        FormatBusy,
        NumberOfBadBlocks,
        SdCardPresent,
        SdEventLogFlashPeriod,
        DownloadBufferBase,
        DownloadBufferSize,
        MaximumNumberOfFiles
    }

    /// <summary>
    /// These are positions 0 to 2, not powers of two, so OR-ing them does not form a set:
    /// Stimulator | Led is 0 | 2, which equals Led.
    /// </summary>
    internal enum SwitchBits
    {
        Stimulator = 0,
        FlashStreamer,
        Led
    }

    /// <summary>
    /// UnknownDevice is 0 and so the default value, which an unset field reads as; casting any
    /// integer not listed here yields an unnamed value.
    /// </summary>
    internal enum DeviceIdConstant
    {
        Bat = 12345678,
        Mouse = 12345679,
        Rat = 12345680,
        LpMouse = 12345681,
        NHStim = 12345682,
        AudioLog = 12345683,
        XtrodeLogger = 12345690,
        UnknownDevice = 0
    }

    /// <summary>
    /// Each value is the character code of its letter, e.g. 'E' is 69. Case matters, so 'G' and
    /// 'g', and 'W' and 'w', are separate records. UnknownEventRecord is 1000, a code that no ASCII
    /// letter has. The Description texts are not unique: PulseIRecord and DinStatusRecord both read
    /// "Digital in", so the text alone cannot tell them apart.
    /// </summary>
    internal enum LogRecordFormats
    {
        [Description("Error")]
        ErrorRecord = 'E',
        [Description("System running")]
        AliveRecord = 'A',
        [Description("Stimulus")]
        StimulusRecord = 'S',
        [Description("PC-generated comment")]
        CommentRecord = 'C',
        [Description("Continuation string")]
        ContinuationRecord = 'D',
        [Description("GPS Timing Pulse")]
        GpsOnePpsRecord = 'G',
        [Description("GPS Time String")]
        GpsTimeRecord = 'g',
        [Description("Fast reset")]
        FastResetRecord = 'R',
        [Description("File started")]
        NewFileRecord = 'F',
        [Description("Green/IR-LED event")]
        IrLedRecord = 'K',
        [Description("Red-LED event")]
        LedRecord = 'L',
        [Description("Free text")]
        TextRecord = 'T',
        [Description("Digital in")]
        PulseIRecord = 'I',
        [Description("Digital out")]
        PulseORecord = 'O',
        [Description("IRIG-J2 sequence")]
        IrigRecord = 'J',
        [Description("Mode change")]
        ModeChangeRecord = 'M',
        [Description("Clocks synchronized")]
        SyncRecord = 'Y',
        [Description("Recording parameters")]
        RecordingParamsRecord = 'N',
        [Description("Parameter change")]
        ParamChangeRecord = 'P',
        [Description("Digital in")]
        DinStatusRecord = 'W',
        [Description("Automatic shutdown")]
        ShutdownRecord = 'X',
        [Description("Startup")]
        StartupRecord = 'Z',
        [Description("Tone generated")]
        BeepRecord = 'B',
        [Description("Warning")]
        WarningRecord = 'w',
        [Description("Unknown event type")]
        UnknownEventRecord = 1000
    }

    /// <summary>
    /// FallingEdge is 0 and so the default; RisingEdge is 1 and TrainFirstEdge is 2.
    /// </summary>
    internal enum EdgeTypes
    {
        FallingEdge = 0,
        RisingEdge,
        TrainFirstEdge
    }

    /// <summary>
    /// Indices run 0 to 13; the trailing comma after ToneLogTones adds no member.
    /// </summary>
    internal enum StimZone
    {
        ClockPeriod = 0,
        DacResolution,
        AutoPowerDown,
        ImpedanceResult,
        SeriesResistance,
        ToneClockFrequency,
        AbortToneSequence,
        TrimStimulusSymmetry,
        ToneJitterMs,
        ToneFrequency,
        TonePeriod,
        ToneOntime,
        ToneEnable,
        ToneLogTones,
    }

    /// <summary>
    /// NumDataRates is 4, the count of the rates listed before it, and it stays a count only while
    /// new rates are inserted before it.
    /// </summary>
    internal enum AvailableDataRates
    {
        VerySlowRate = 0,
        SlowRate,
        MediumRate,
        FastRate,
        NumDataRates
    }

    /// <summary>
    /// Indices run 0 to 7, e.g. File is 5.
    /// </summary>
    internal enum ParamZones
    {
        System = 0,
        Stimulator,
        DataStreamer,
        Led,
        Radio,
        File,
        MotionSensor,
        Channel
    }

    /// <summary>
    /// Indices run 0 to 11, e.g. IrOnTime is 4 and Alt1Status is 11.
    /// </summary>
    internal enum LEDZone
    {
        OnTime = 0,
        OffTime,
        LogEvents,
        Status,
        IrOnTime,
        IrOffTime,
        IrLogEvents,
        IrStatus,
        IndicatorStatus,
        TricolorStatus,
        Alt0Status,
        Alt1Status
    }

    /// <summary>
    /// Indices run 0 to 5; GyroscopeRange (4) comes before AccelerometerRange (5) here, the reverse
    /// of their order in FileStartParams.
    /// </summary>
    internal enum MotionSensorZone
    {
        Enabled = 0,
        Channel,
        BufferSize,
        MonitorAcquisition,
        GyroscopeRange,
        AccelerometerRange
    }

    /// <summary>
    /// Values are explicit, 0 to 5, and UndefinedMode is the default.
    /// </summary>
    internal enum Modes
    {
        UndefinedMode = 0,
        StartupMode = 1,
        FlightMode = 2,
        MonitorMode = 3,
        ReadbackMode = 4,
        PowersaveMode = 5
    }

    /// <summary>
    /// Indices run 0 to 21 with no gaps, e.g. BaseSerialNumber is 9.
    /// </summary>
    internal enum RFZONE
    {
        ClockPeriod = 0,
        RssiMonitorOn,
        PingPeriod,
        PingOffset,
        RxPeriod,
        RxOnTime,
        RssiResult,
        ResponseDelay,
        ResponseSkew,
        BaseSerialNumber,
        TxPowerByte,
        RxDesensitize,
        StartupFrequency,
        RssiNow,
        BeepOnNoCommsEn,
        BeepOnNoCommsMs,
        DefaultBitRate,
        FrequencyMin,
        FrequencyMax,
        TuneTemp,
        PulseEnable,
        FrequencyTuneDither
    }

    /// <summary>
    /// The implicit indices 0 to 52 end at AudioDataBits, then AudioGain is set to 56, leaving 53
    /// to 55 unnamed. A member inserted above AudioDataBits shifts the members after it, but
    /// AudioGain keeps 56, and a member appended after AudioGain would get 57.
    /// </summary>
    internal enum DStreamZone
    {
        AdcPeriod = 0,
        AdcResolution,
        MonitorBufferBase,
        RefChannel,
        MonitorBusy,
        SettleCheck,
        LogFastResults,
        SettleThresholdLow,
        SettleThresholdHigh,
        SettleTimerResolution,
        SettleTime,
        SettleCounter,
        MonitorAdcPeriod,
        BwSel,
        RefToGnd,
        TetrodeMonitor,
        HighPassFilter,
        LowPassFilter,
        ReadDataSampleSize,
        ReadDataSkipFactor,
        HeadstagesMask,
        ChannelsPerHeadstage,
        MaxMonitorSamples,
        HsIndexForRw,
        ReferenceIndex,
        AudioEn,
        AudioChannel,
        HeadstageType,
        NeuralConnector,
        FlashChannelMap,
        Permission64Channels,
        DcDcSyncOn,
        MaskChannelSubset,
        NumDroppedBlocks,
        AudioF,
        AudioHpfSel,
        AudioG,
        CmDownloadsReady,
        AudioDivAdcClock,
        AudioPgaGain,
        AudioFilterClockEnabled,
        AudioSamplingRateHz,
        AudioPgaEnabled,
        AudioSource,
        AudioPreampEnabled,
        AudioLpfFrequency,
        AudioPaHpf,
        AudioPaGain,
        DcDcSyncOnForRecording,
        NeuralDataSigned,
        NeuralDataBits,
        AudioDataSigned,
        AudioDataBits,
        AudioGain = 56
    }

    /// <summary>
    /// The implicit indices 0 to 29 end at TransmissionDelay, and RTKEnabled is set to 36, leaving
    /// 30 to 35 unnamed.
    /// </summary>
    internal enum SystemZone
    {
        SanityCheck = 0,
        SwVersion,
        ModuleId,
        MsCount,
        StoredTime,
        Date,
        MsReference,
        BatResolution,
        TempResolution,
        ImpResolution,
        CurentTime,
        NumHardFaults,
        SequenceNumber,
        ShutdownVoltage,
        RssiCalibrationConstant,
        RadioLoggerSleepTime,
        RadioLoggerOnTime,
        LowVdd,
        FineTimingFrequency,
        ClockDiffConstDelay,
        LoggerFrequencyTune,
        DoubleCoreClock,
        VbatCalibration,
        SelfTimedLoggingDownTime,
        SelfTimedLoggingUpTime,
        SelfTimedLogEnable,
        SelfTimedNumberOfCycles,
        WriteSelfTimingToFlash,
        HwVersion,
        TransmissionDelay,
        RTKEnabled = 36
    }
}
