#!/usr/bin/env python3
"""Writes the placeholder XACT project files that Game1 opens:
MagneticWarsAudio.xgs (audio engine settings), "Wave Bank.xwb" (in-memory wave bank)
and "Sound Bank.xsb" (sound bank), in the layout MonoGame 3.8.3 reads (little-endian).

Categories Music, SFX and Menu; one per-cue public variable OrientationAngle (-180..180);
one cue for every cue name the game plays, each a short silent 16-bit PCM wave.
The music cues are complex sounds whose play-wave event loops forever (loop count 255),
as music does in the game; every other cue is a simple sound.

Run from anywhere: python3 make_placeholder_audio.py
"""
import os
import struct

HERE = os.path.dirname(os.path.abspath(__file__))

CATEGORIES = ['Music', 'SFX', 'Menu']
MUSIC = ['music_game', 'music_menu']
MENU = ['menu_entry_changed', 'menu_entry_failed', 'menu_entry_selected']
SFX = [
    'ballon_explosion', 'ballon_spawn', 'bully_boss_spawn', 'bully_player_hit',
    'circle_boss_explosion', 'circle_boss_hurt', 'circle_boss_shot', 'circle_shot',
    'completed_level_reached_highscore', 'completed_level_score',
    'completed_level_unlocked_impossible', 'confusionboss_freeze', 'confusionboss_spawn',
    'explosion', 'explosion_short', 'hexagon_boss_spawn', 'hexagon_hurt', 'hexagon_shot',
    'kamikaze_attack', 'kamikaze_explosion', 'laser', 'lego_boss_lightning', 'lego_boss_shot',
    'lego_boss_trap', 'lego_creation_shot', 'lego_explosion', 'logo_sound', 'magnet_activate',
    'magnet_deactivate', 'mini_star_attack', 'missile', 'player_hurt', 'powerup',
    'small_star_spawn', 'snake_boss_spawn', 'snake_boss_spawn_snakes', 'snake_explosion',
    'snake_link', 'spiral_boss_multiple_shot', 'spiral_boss_shot', 'spiral_boss_spawn',
    'spiral_hurt', 'spiral_shot', 'star_boss_spawn', 'tetris_new_brick',
]
CUES = [(n, 'Music') for n in MUSIC] + [(n, 'Menu') for n in MENU] + [(n, 'SFX') for n in SFX]

WAVE_BANK_NAME = 'Wave Bank'
RATE = 22050
SAMPLES = RATE // 10          # 0.1 s of silence per cue
VOLUME_0DB = 180              # XACT volume byte for 0 dB
LOOP_FOREVER = 255


def name64(s):
    return s.encode('ascii').ljust(64, b'\0')


def write_xgs(path):
    header_size = 77
    cats = b''.join(struct.pack('<BHHBHBB', 255, 0, 0, 0, 0, VOLUME_0DB,
                                0x03 if c == 'Music' else 0x02)  # public (+ background music)
                    for c in CATEGORIES)
    # flags: 0x1 public, 0x4 per-cue (not global)
    var = struct.pack('<Bfff', 0x05, 0.0, -180.0, 180.0)
    cat_names = b''.join(c.encode('ascii') + b'\0' for c in CATEGORIES)
    var_names = b'OrientationAngle\0'
    cats_off = header_size
    vars_off = cats_off + len(cats)
    cat_names_off = vars_off + len(var)
    var_names_off = cat_names_off + len(cat_names)
    end = var_names_off + len(var_names)
    head = b'XGSF' + struct.pack('<HHHIIB', 45, 42, 0, 0, 0, 1)
    head += struct.pack('<7H', len(CATEGORIES), 1, 0, 0, 0, 0, 0)
    head += struct.pack('<11I', cats_off, vars_off, 0, 0, 0, 0,
                        cat_names_off, var_names_off, end, 0, 0)
    assert len(head) == header_size
    with open(path, 'wb') as f:
        f.write(head + cats + var + cat_names + var_names)


def write_xwb(path):
    count = len(CUES)
    wave = bytes(SAMPLES * 2)     # mono 16-bit silence
    channels, align = 1, 2
    fmt = 0 | (channels << 2) | (RATE << 5) | (align << 23) | (1 << 31)   # PCM, 16-bit
    header_size = 4 + 4 + 4 + 5 * 8
    bank_data = struct.pack('<ii', 0, count) + name64(WAVE_BANK_NAME) \
        + struct.pack('<iii', 24, 0, 4) + bytes(4 + 8)   # compact format, build time
    meta = b''.join(struct.pack('<IIIIII', SAMPLES << 4, fmt, i * len(wave), len(wave), 0, 0)
                    for i in range(count))
    data = wave * count
    bank_off = header_size
    meta_off = bank_off + len(bank_data)
    data_off = meta_off + len(meta)
    segments = [(bank_off, len(bank_data)), (meta_off, len(meta)), (0, 0), (0, 0),
                (data_off, len(data))]
    head = b'WBND' + struct.pack('<ii', 46, 44) + b''.join(struct.pack('<ii', *s) for s in segments)
    with open(path, 'wb') as f:
        f.write(head + bank_data + meta + data)


def write_xsb(path):
    header_size = 74
    names = b''.join(n.encode('ascii') + b'\0' for n, _ in CUES)
    bank_names_off = header_size
    cue_names_off = bank_names_off + 64
    cues_off = cue_names_off + len(names)
    sounds_off = cues_off + 5 * len(CUES)
    sounds, cues = b'', b''
    for i, (name, cat) in enumerate(CUES):
        offset = sounds_off + len(sounds)
        cues += struct.pack('<BI', 0, offset)
        category = CATEGORIES.index(cat)
        if cat == 'Music':
            # complex sound, one clip, one play-wave event looping forever
            clip_events = offset + 9 + 1 + 9
            sounds += struct.pack('<BHBhBH', 0x01, category, VOLUME_0DB, 0, 0, 0)
            sounds += struct.pack('<B', 1)
            sounds += struct.pack('<BIHH', VOLUME_0DB, clip_events, 0, 0)
            sounds += struct.pack('<B', 1)
            sounds += struct.pack('<IH', 1, 0)    # event id 1 (play wave) at time 0
            sounds += struct.pack('<BBHBBHH', 0, 0, i, 0, LOOP_FOREVER, 0, 0)
        else:
            sounds += struct.pack('<BHBhBH', 0x00, category, VOLUME_0DB, 0, 0, 0)
            sounds += struct.pack('<HB', i, 0)
    head = b'SDBK' + struct.pack('<HHHIIB', 46, 43, 0, 0, 0, 1)
    head += struct.pack('<HHHHBHHH', len(CUES), 0, 0, len(CUES), 1, len(CUES), len(names), 0)
    head += struct.pack('<10I', cues_off, 0, cue_names_off, 0, 0, 0,
                        bank_names_off, 0, 0, sounds_off)
    assert len(head) == header_size
    with open(path, 'wb') as f:
        f.write(head + name64(WAVE_BANK_NAME) + names + cues + sounds)


if __name__ == '__main__':
    write_xgs(os.path.join(HERE, 'MagneticWarsAudio.xgs'))
    write_xwb(os.path.join(HERE, 'Wave Bank.xwb'))
    write_xsb(os.path.join(HERE, 'Sound Bank.xsb'))
    print('%d cues written' % len(CUES))
