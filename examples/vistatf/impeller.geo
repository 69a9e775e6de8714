Vista TF geometry: small centrifugal compressor, inlet duct, impeller, vaneless and vaned diffuser (mm)
n_qo  scale
8  0.001
qo  r_hub  r_shroud  x_hub  x_shroud  n_blades  exit_angle  type  blockage  spare
1   10.0   40.0    0.0    0.0    0    0.0   0   0.0   0
2   10.0   40.0   10.0   10.0    0    0.0   0   0.0   0
3   18.0   42.0   30.0   24.0   14   45.0   3   0.02  0
4   44.0   45.0   50.0   44.0   14   30.0   3   0.02  0
5   52.0   53.0   50.0   44.0    0   50.0   1   0.0   0
6   62.0   63.0   50.0   44.0   14   40.0   1   0.03  0
7   75.0   76.0   50.0   44.0    0   40.0   0   0.0   0
8   80.0   81.0   50.0   44.0    0   40.0   0   0.0   0
