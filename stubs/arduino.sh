#!/bin/bash
# A plain stand-in for the Arduino board (a device, not rebuilt). With socat it makes a pseudo-terminal at the
# port that SerialController names (needs root, to write in /dev) and answers as the board does: it reads the
# 16-character start marker and the 64-character pattern, and answers each with a line that echoes it.
# It serves until stopped.
if [ "$1" = board ]; then
  while read -r -N 16 marker && echo "$marker" && read -r -N 64 pattern; do echo "$pattern"; done
  exit
fi
while socat PTY,link=/dev/cu.usbserial-AI0443U0,rawer,wait-slave EXEC:"$0 board"; do :; done
