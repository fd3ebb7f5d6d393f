#!/usr/bin/env python3
"""Remakes the sample vehicle database and ECU data files in this folder: python3 make_sample.py

sample-db.tsv        id<TAB>record lines FeatureFlags.GetString2 gives DataLoader's record loops:
                     models (18780.., ASCII, bytes 0-12 XOR Seed, as hex), ECUs (20864.., plain
                     '|' fields), ECU codes to ECU rows (49720.., as the models).
#5512!faults#5516    the fault texts DataRecordLoader(moduleId) reads (14-byte headers).
#5512#5504items#5516 the items ItemDatabase(moduleId) reads (records from byte 8191, 28-byte headers).
#126070              empty; MainForm reads its length.
The component names sort so that GetComponentFileNames() gives the fault file (no "#5504" name
before it: DataRecordLoader) and then the item file (the first "#5504" name: ItemDatabase).
"""
import os

SEED = bytes([0x70, 0x48])   # TraceLogger.Seed = HexToBytes("#70480"), printed from the built code
KEY = bytes([0x80, 0x37])    # TraceLogger.KeyMaterial = HexToBytes("#80372"), Security2.Cipher's key
HERE = os.path.dirname(os.path.abspath(__file__))

MODELS = [  # model id | brand id (DataLoader's fixed brands) | name | years
    (101, 1, "Sample Alpha 1.6", "2004-2012"),
    (102, 1, "Sample Alpha 2.0 TD", "2008-2015"),
    (201, 2, "Sample Beta", "2010-2018"),
    (301, 3, "Sample Gamma", "2012-2020"),
]

# ECU rows: row id | model | system (DataLoader's fixed systems) | name | module id | protocol |
# address (hex) | header | flag (1, the form of #164: usable in the trial) | pin (variant * 100 + timing) | link id;
# then the ECU code the simulated ECU reports and the item style. Protocol and pin select the
# session class (MainForm.ExecuteCommand gives the init variant, SessionBase.Create the class).
# The protocol 0 ECUs carry module ids their sessions set requests for (G2564/2568/2572,
# App/Protocol/DeviceSession.cs:164-176): #2560 also sets the raw cable's timing
# (App/Device/DeviceSession.cs:315-319) and reads faults as bit channels; #2548 reads them as
# status bytes. SMP-ELM's ECU code is the one the raw cable's session keeps, the cable unit's key
# bytes and check byte (KLineCable.KeyBytes); the table adapter's session keeps none.
ECUS = [
    (1, 101, 1, "Engine control (CAN)", "SMP-EXT", "#20", "10", "7E07E8", 1, 600, 1, "SMPEXT0001", "uds"),
    (2, 101, 2, "ABS (CAN)", "SMP-VAR", "#2308", "28", "7E17E9", 1, 500, 2, "SMPVAR0002", "uds"),
    (3, 102, 1, "Engine control (K-line)", "SMP-DEF", "#20", "11", "", 1, 0, 3, "SMPDEF0003", "uds"),
    (4, 102, 2, "Transmission (framed)", "SMP-FRM", "#16", "12", "7E4", 1, 0, 4, "SMPFRM0004", "uds"),
    (5, 201, 1, "Engine control (adapter)", "#2560", "#0", "13", "", 1, 0, 5, "01 8A 00 10 F0", "obd"),
    (6, 201, 3, "Airbag (adapter)", "#2548", "#0", "15", "#66192", 1, 0, 6, "SMPELS0006", "kwp"),
    (7, 301, 3, "Airbag (adapter, slow)", "#2548", "#0", "16", "#66200", 1, 0, 7, "SMPELC0007", "kwp"),
    (8, 301, 1, "Engine control (minimal)", "#2560", "#0", "17", "", 1, 103, 8, "SMPMIN0008", "obd"),
    (9, 301, 2, "Body (K-line scan)", "SMP-MRS", "#66156", "18", "#20", 1, 600, 9, "SMPMRS0009", "kwp"),
    (10, 201, 4, "Cable K-line", "SMP-RAW", "#4", "19", "", 1, 0, 10, "SMPRAW0010", "raw"),
    (11, 301, 4, "Module configuration", "#127462-SYNC", "#20", "1A", "7E27EA", 1, 600, 11, "SMPSYN0011", "sync"),
    (12, 301, 4, "Module patch", "#127445-PATCH", "#20", "1B", "7E37EB", 1, 600, 12, "SMPPAT0012", "sync"),
]

# ECU codes as the scan window reads them (src/ScanForms/ScanForm.cs: 22 F1 A5, 5 bytes in hex format),
# mapped to the link ids of the ECU rows above: module id | ECU code | link id. Written from id
# 60000 on, apart from the ECU rows' ids.
SCAN_CODES = [
    ("SMP-VAR", "53 4D 50 30 32", 2),
    ("SMP-MRS", "53 4D 50 30 39", 9),
]

# Items: screen type (1 identification, 2 live value, 3 actuator test, 4 adjustment/coding) |
# request frames (hex, length byte first) | offset | byte count | name | format | unit |
# description (prompt) | options | key text | text id (10455: the ECU code) | second number.
# Actuator tests and adjustments: their frames run in turn (F10), or one per choice of the
# options, "<four 1-based frame indexes><text>" parted by "," (PromptForm; the last choice
# closes it). #130097 in the format asks yes/no first (MainForm.EditSelectedRecord); the
# injector test (10 09) is one the simulated ECU does not know and refuses.
STYLES = {
    "obd": [
        (1, "02 09 02", 2, 17, "VIN", "#24", "", "", "", "", 10455, 0),
        (1, "02 09 0A", 2, 20, "ECU name", "#24", "", "", "", "", 1, 0),
        (2, "02 01 0C", 2, 2, "Engine speed", "#52,0,0.25,0", "rpm", "", "", "", 11, 0),
        (2, "02 01 05", 2, 1, "Coolant temperature", "#52,0,1,-40", "C", "", "", "", 12, 0),
        (2, "02 01 0D", 2, 1, "Vehicle speed", "#52,0,1,0", "km/h", "", "", "", 13, 0),
        (3, "04 08 01 00 00", 1, 1, "EVAP purge test", "#392", "", "Engine off, ignition on", "1000Start", "", 21, 0),
        (3, "04 08 02 00 00", 1, 1, "Cooling fan test", "#392", "", "Keep clear of the fan", "1000Start", "", 22, 0),
        (4, "03 31 01 01", 1, 1, "Reset adaptations", "#392", "", "Reset the learned values?", "1000Write", "", 31, 0),
    ],
    "kwp": [
        (1, "02 1A 91", 2, 10, "Part number", "#24", "", "", "", "", 10455, 0),
        (1, "02 1A 94", 2, 8, "Software version", "#24", "", "", "", "", 1, 0),
        (2, "02 21 01", 2, 2, "Engine speed", "#52,0,1,0", "rpm", "", "", "", 11, 0),
        (2, "02 21 01", 4, 1, "Coolant temperature", "#52,0,1,-40", "C", "", "", "", 12, 0),
        (2, "02 21 01", 5, 1, "Battery voltage", "#52,0,0.1,0", "V", "", "", "", 13, 0),
        (3, "04 30 10 07 01", 1, 1, "Warning lamp test", "#392", "", "Watch the lamp", "1000Start", "", 21, 0),
        (3, "04 30 11 07 01", 1, 1, "Pump test", "#392", "", "Listen for the pump", "1000Start", "", 22, 0),
        (4, "04 3B 10 00 05", 1, 1, "Idle speed trim", "#392", "", "Write the new trim?", "1000Write", "", 31, 0),
    ],
    "uds": [
        (1, "03 22 F1 87", 1, 10, "Part number", "#24", "", "", "", "", 10455, 0),
        (1, "03 22 F1 89", 1, 8, "Software version", "#24", "", "", "", "", 1, 0),
        (2, "03 22 F4 0C", 1, 2, "Engine speed", "#52,0,0.25,0", "rpm", "", "", "", 11, 0),
        (2, "03 22 F4 05", 1, 1, "Coolant temperature", "#52,0,1,-40", "C", "", "", "", 12, 0),
        (2, "03 22 F4 42", 1, 2, "Module voltage", "#52,0,0.001,0", "V", "", "", "", 14, 0),
        (3, "05 2F 10 01 03 01,04 2F 10 01 00", 1, 1, "Pump motor test", "#392#130097", "", "Listen for the pump", "1000Start,2000Stop", "Runs the fuel pump until stopped.", 21, 0),
        (3, "05 2F 10 02 03 01,04 2F 10 02 00", 1, 1, "Inlet valve test", "#392", "", "Listen for the valve", "1000Open,2000Close", "Opens the inlet valve until closed.", 22, 0),
        (3, "05 2F 10 09 03 01", 1, 1, "Injector test", "#392", "", "Listen for the injector", "1000Start,1000Stop", "Pulses injector 1.", 23, 0),
        (4, "05 2E 01 10 00 01,05 2E 01 10 00 02,03 22 01 10", 1, 2, "Coding: option A", "#392", "", "Write the coding?", "1000Variant 1,2000Variant 2,3000Read", "Equipment variant (DID 0110).", 31, 0),
    ],
    # ModuleSyncSession: three configuration blocks of 80 bytes (key #5228/#5232/#5236; the
    # layout with 16-byte masks needs 80), then the components as "<address hex><suffix>" (no
    # suffix: the session writes through ExtendedSession) with the mask byte first in the options,
    # the write of the block (#5220 in the format), an actuator test on the aux tab, and the block
    # on the hook tab, where the coding editor opens (MainForm.cs:436-456).
    "sync": [
        (1, "03 22 20 23", 1, 80, "Configuration block", "#36", "", "", "", "#5228", 10455, 0),
        (1, "03 22 20 24", 1, 80, "Detected modules", "#36", "", "", "", "#5232", 1, 0),
        (1, "03 22 20 25", 1, 80, "Present modules", "#36", "", "", "", "#5236", 2, 0),
        (2, "", 1, 1, "Engine control", "10", "", "", "01", "", 11, 0),
        (2, "", 1, 1, "ABS", "28", "", "", "02", "", 12, 0),
        (2, "", 1, 1, "Airbag", "15", "", "", "04", "", 13, 0),
        (3, "", 1, 1, "Write configuration", "#5220", "", "Write the configuration block?", "", "", 21, 0),
        (4, "03 22 20 23", 1, 80, "Configuration block", "#392", "", "Read the configuration block?", "1000Read", "The configuration block (DID 2023); Ctrl+Alt+C edits it.", 31, 0),
    ],
}
# The raw cable's session (SerialProtocolClient) sends the bytes after the first and reads as many
# reply bytes as the first says; the unit's reply starts with its length byte, which the offsets skip.
STYLES["raw"] = [
    (1, "0D 1A 91", 2, 10, "Part number", "#24", "", "", "", "", 10455, 0),
    (1, "0B 1A 94", 2, 8, "Software version", "#24", "", "", "", "", 1, 0),
    (2, "07 21 01", 2, 2, "Engine speed", "#52,0,1,0", "rpm", "", "", "", 11, 0),
    (2, "07 21 01", 4, 1, "Coolant temperature", "#52,0,1,-40", "C", "", "", "", 12, 0),
    (2, "07 21 01", 5, 1, "Battery voltage", "#52,0,0.1,0", "V", "", "", "", 13, 0),
] + STYLES["kwp"][5:]

FAULTS = [  # module id (#6400: every module) | code as the session's fault read gives it | description | detail | text id
    ("SMP-EXT", "01 00", "Air mass sensor circuit", "Signal out of range", 100),
    ("SMP-VAR", "50 35", "Left front wheel speed sensor", "No signal", 5035),
    ("SMP-DEF", "01 15", "Coolant temperature sensor circuit", "Open or short circuit", 115),
    ("SMP-FRM", "07 00", "Transmission control fault", "Check the gear selector", 700),
    ("#2560", "31", "Cylinder 1 misfire detected", "Check plug, coil and injector", 301),
    ("#2548", "02", "Driver airbag resistance too high", "Check the clock spring", 9100),
    ("#2548", "04", "Passenger airbag circuit", "Open circuit", 9110),
    ("#2560", "17", "System too lean, bank 1", "Check for intake leaks", 171),
    ("SMP-MRS", "00 12", "Fuel level sensor", "Signal implausible", 12),
    ("SMP-RAW", "13", "Door switch", "Signal implausible", 13),
    ("#127462-SYNC", "C1 00", "Lost communication with engine control", "No reply on the bus", 4100),
    ("#6400", "FF FF", "Unknown fault code", "", 0),
]


def xor(data, key, limit=None):
    out = bytearray(data)
    for i in range(len(out) if limit is None else min(len(out), limit)):
        out[i] ^= key[i % len(key)]
    return bytes(out)


def line(fields):   # DataLoader.DecodeText's input: bytes 0-12 XOR Seed, as hex
    return xor("|".join(str(f) for f in fields).encode("ascii"), SEED, 13).hex().upper()


def text(value):    # the loaders' DecodeText input: [n][UTF-16 units][unit offsets], XOR Seed
    units = value.encode("utf-16-le")
    plain = bytes([len(units) - 1]) + units + bytes(range(0, len(units), 2)) if units else bytes([0])
    return xor(plain, SEED)


def u16(value):
    return str(value).encode("utf-16-le")


def header(lengths, size, pairs, steps):   # the loaders' XOR steps, run backwards
    h = bytearray(size)
    for (lo, hi), n in zip(pairs, lengths):
        h[lo], h[hi] = n & 0xFF, n >> 8
    for dst, src in reversed(steps):
        h[dst] ^= h[src]
    return bytes(h)


STEPS28 = [(27, 1), (26, 0), (25, 2), (24, 1), (14, 15), (21, 15), (19, 14), (18, 14), (23, 12),
           (16, 13), (23, 22), (20, 21), (17, 20), (15, 13), (15, 12), (2, 3), (9, 3), (7, 2),
           (6, 2), (11, 0), (4, 1), (11, 10), (8, 9), (5, 8), (3, 1), (3, 0)]
LENGTHS28 = [(3, 2), (6, 10), (1, 7), (11, 5), (9, 4), (20, 12), (15, 14), (18, 22), (13, 19),
             (23, 17), (21, 16), (24, 25), (26, 27)]
STEPS14 = [(13, 9), (12, 1), (2, 3), (9, 3), (7, 2), (6, 2), (11, 0), (4, 1), (11, 10), (8, 9),
           (5, 8), (3, 1), (3, 0)]
LENGTHS14 = [(3, 2), (6, 10), (1, 7), (11, 5), (9, 4), (13, 12)]


def record(fields, size, pairs, steps):
    fields = [xor(f, KEY) for f in fields]   # Security2.Cipher
    return header([len(f) for f in fields], size, pairs, steps) + b"".join(fields)


def main():
    values = {}
    for i, m in enumerate(MODELS):
        values[18780 + 4 * i] = line(m)
    for i, e in enumerate(ECUS):
        values[20864 + 4 * i] = "|".join(str(f) for f in e[:11])
        values[49720 + 4 * i] = line((e[4], e[11], e[10]))
    for i, c in enumerate(SCAN_CODES):
        values[60000 + 4 * i] = line(c)
    with open(os.path.join(HERE, "sample-db.tsv"), "w", newline="\n") as f:
        f.writelines("%d\t%s\n" % (i, values[i]) for i in sorted(values))
    items = bytearray(8191)
    for module, style in sorted({(e[4], e[12]) for e in ECUS}):
        for t, req, off, cnt, name, fmt, unit, desc, opts, key, n11, n12 in STYLES[style]:
            items += record([u16(t), u16(module), text(req), u16(off), u16(cnt), text(name), text(fmt),
                             text(unit), u16(desc), text(opts), text(key), u16(n11), u16(n12)], 28, LENGTHS28, STEPS28)
    with open(os.path.join(HERE, "#5512#5504items#5516"), "wb") as f:
        f.write(items)
    with open(os.path.join(HERE, "#5512!faults#5516"), "wb") as f:
        for module, code, desc, detail, n in FAULTS:
            f.write(record([u16(module), u16(code), text(desc), text(detail), u16(n), u16(0)], 14, LENGTHS14, STEPS14))
    open(os.path.join(HERE, "#126070"), "wb").close()


if __name__ == "__main__":
    main()
